/*
 * Exposes a single static ScaleDoubleConverter to XAML as a markup extension, so every use shares
 * one converter instance.
 */
using System;
using System.Windows.Markup;
using Melralix.UI.Converters;

namespace Melralix.UI.Extensions
{
    public class ScaleDoubleConverterExtension : MarkupExtension
    {
        static ScaleDoubleConverter converter = new ScaleDoubleConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return converter;
        }
    }
}
