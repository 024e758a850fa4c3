/*
 * Exposes a single static EnumNotMatchToVisibiltyConverter to XAML as a markup extension, so every
 * use shares that one converter instance.
 */
using System;
using System.Windows.Markup;
using Melralix.UI.Converters;

namespace Melralix.UI.Extensions
{
    public class EnumNotMatchToVisibiltyConverterExtension : MarkupExtension
    {
        private static readonly EnumNotMatchToVisibiltyConverter converter = new EnumNotMatchToVisibiltyConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return converter;
        }
    }
}
