/*
 * Exposes a single static IntToVisibilityConverter to XAML as a markup extension, so every use
 * shares that one converter instance.
 */
using System;
using System.Windows.Markup;
using Melralix.UI.Converters;

namespace Melralix.UI.Extensions
{
    public class IntToVisibilityConverterExtension : MarkupExtension
    {
        private static readonly IntToVisibilityConverter converter = new IntToVisibilityConverter();
           

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return converter;
        }
    }
}
