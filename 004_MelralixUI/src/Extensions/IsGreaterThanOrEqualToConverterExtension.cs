/*
 * Exposes a single static IsGreaterThanOrEqualToConverter to XAML as a markup extension, so every
 * use shares one converter instance.
 */
using System;
using System.Windows.Markup;
using Melralix.UI.Converters;

namespace Melralix.UI.Extensions
{
    public class IsGreaterThanOrEqualToConverterExtension : MarkupExtension
    {
        static IsGreaterThanOrEqualToConverter converter = new IsGreaterThanOrEqualToConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return converter;
        }
    }
}
