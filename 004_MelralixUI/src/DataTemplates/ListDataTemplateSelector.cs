using System.Windows;
using System.Windows.Controls;
using Melralix.UI.ViewModels;

namespace Melralix.UI.DataTemplates
{
    public class ListDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returns the DataTemplate for the respected data type
        /// </summary>
        /// <param name="item">item you are picking a template for</param>
        /// <param name="container">current container this item is in.</param>
        /// <returns>DataTemplate for the item type.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            switch (item)
            {
                case SeparatorVM _:
                    return element.FindResource("SeparatorDT") as DataTemplate;
                case DirectoryItemVM _:
                    return element.FindResource("DirectoryListItemDT") as DataTemplate;
                case CallHistoryItemVM _:
                    return element.FindResource("CallHistoryListItemDT") as DataTemplate;
                case ContactItemVM _:
                    return element.FindResource("ContactListItemDT") as DataTemplate;
                case SignMailItemVM _:
                    return element.FindResource("SignMailListItemDT") as DataTemplate;
                case DirectoryListVM _:
                    return element.FindResource("DirectoryButtonDT") as DataTemplate;
            }
                                                
            return null;
        }
    }
}
