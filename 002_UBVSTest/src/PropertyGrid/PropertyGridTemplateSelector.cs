/*
 * Picks a WPF data template for each property grid row by the row item's declared Type. It looks
 * the type up in a list of type-to-template mappings and falls back to DefaultTemplate when none
 * matches.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System;


namespace UBVSTest.PropertyGrid
{
    public class PropertyGridTemplateSelector : DataTemplateSelector
    {
        TemplateMappingCollection dataTemplates;
        public TemplateMappingCollection DataTemplates
        {
            get
            {
                // The collection is created on first read, so XAML can add mappings to it without
                // assigning one.
                if (dataTemplates == null)
                {
                    dataTemplates = new TemplateMappingCollection();
                }

                return dataTemplates;
            }
            set
            {
                dataTemplates = value;
            }
        }
        public DataTemplate DefaultTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var prop = item as TypedProperty;
            // Matching uses exact Type equality, and the first mapping in list order wins. A
            // mapping for a base class doesn't match a derived type.
            var templateMapping = DataTemplates.FirstOrDefault(mapping => prop.Type == mapping.Type);

            if (templateMapping != null)
            {
                return templateMapping.Template;
            }
            return DefaultTemplate;
        }
    }

    public class TemplateMapping
    {        
        public DataTemplate Template { get; set; }
        public Type Type { get; set; }
    }
    public class TemplateMappingCollection : System.Collections.Generic.List<TemplateMapping>
    {

    }
}
