/*
 * Declares a control whose bindable Properties collection and IsReadOnly flag are passed to the
 * layout defined in its XAML.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace UBVSTest.PropertyGrid
{
    /// <summary>
    /// Interaction logic for PropertyGrid.xaml
    /// </summary>
    public partial class PropertyGrid : UserControl
    {
        /// <summary>
        /// Defaults to null, so nothing is shown until a collection is bound.
        /// </summary>
        public static readonly DependencyProperty PropertiesProperty =
            DependencyProperty.Register("Properties", typeof(IEnumerable), typeof(PropertyGrid), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to false, which leaves the grid editable.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(PropertyGrid), new PropertyMetadata(false));

        public IEnumerable Properties
        {
            get { return (IEnumerable)GetValue(PropertiesProperty); }
            set { SetValue(PropertiesProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public PropertyGrid()
        {
            // Builds the XAML-defined content.
            this.InitializeComponent();
        }
    }
}
