/*
 * Pairs a TextBox's text with a two-way-bindable float Value. Each change handler updates the
 * other property, and the internalUpdate flag stops that update from echoing back.
 */
namespace UBVSTest.PropertyGrid
{
    using System.Windows;
    using System.Windows.Controls;

    public class FloatTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                "Value", 
                typeof(float), 
                typeof(FloatTextBox),
                new FrameworkPropertyMetadata(
                    0f, 
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnValueChanged));

        /// <summary>
        /// True while one property is being written from the other, so the handler it triggers does
        /// nothing.
        /// </summary>
        private bool internalUpdate;

        static FloatTextBox()
        {
            // Replaces Text's metadata so that typing in the box goes through OnTextChanged.
            TextProperty.OverrideMetadata(
                typeof(FloatTextBox),
                new FrameworkPropertyMetadata(null, FloatTextBox.OnTextChanged));
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fTextBox = d as FloatTextBox;
            if (!fTextBox.internalUpdate)
            {
                try
                {
                    fTextBox.internalUpdate = true;

                    // Clearing to null resets Value to 0. The finally block still resets the flag.
                    if (e.NewValue == null)
                    {
                        fTextBox.Value = 0f;
                        return;
                    }

                    float floatValue;
                    // Uses the current culture. Text that fails to parse, such as "1.5x", leaves
                    // Value at its previous number.
                    if (float.TryParse(e.NewValue as string, out floatValue))
                    {
                        fTextBox.Value = floatValue;
                    }
                }
                finally
                {
                    fTextBox.internalUpdate = false;
                }
            }
        }

        public float Value
        {
            get
            {
                return (float)this.GetValue(ValueProperty);
            }

            set
            {
                this.SetValue(ValueProperty, value);
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fTextBox = d as FloatTextBox;
            if (!fTextBox.internalUpdate)
            {
                try
                {
                    fTextBox.internalUpdate = true;
                    // Value 2.5 shows as "2.5".
                    fTextBox.Text = e.NewValue.ToString();
                }
                finally
                {
                    fTextBox.internalUpdate = false;
                }
            }
        }

        public FloatTextBox()
        {
            try
            {
                this.internalUpdate = true;
                // The default of 0 fires no change callback, so Text is filled from it explicitly.
                this.Text = this.Value.ToString();
            }
            finally
            {
                this.internalUpdate = false;
            }
        }
    }
}
