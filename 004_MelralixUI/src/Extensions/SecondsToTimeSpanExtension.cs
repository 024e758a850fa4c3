/*
 * Exposes a single static SecondsToTimeSpanConverter to XAML as a markup extension, so every use
 * shares one converter instance.
 */
using System;
using System.Windows.Markup;
using Melralix.UI.Converters;

namespace Melralix.UI.Extensions
{
    public class SecondsToTimeSpanExtension : MarkupExtension
    {
        static SecondsToTimeSpanConverter converter = new SecondsToTimeSpanConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return converter;
        }
    }
}
