/*
 * Exposes a single static EnumMatchToVisibilityConverter to XAML as a markup extension, so every
 * use shares that one converter instance.
 */
using System;
using System.Windows.Markup;
using Melralix.UI.Converters;

namespace Melralix.UI.Extensions
{
    public class EnumMatchToVisibilityConverterExtension : MarkupExtension
    {
        private static readonly EnumMatchToVisibilityConverter converter = new EnumMatchToVisibilityConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return converter;
        }
    }
}
