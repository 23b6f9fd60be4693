/*
 * Provides a text box that keeps an integer Value dependency property and its Text in step in both
 * directions. Edits to Text are parsed into Value, and changes to Value are written back as Text.
 * A per-instance flag makes each callback skip its work while the other is writing, so the two
 * never feed each other in a loop.
 */
using System.Windows;
using System.Windows.Controls;

namespace UBVSTest.PropertyGrid
{
    public class IntTextBox : TextBox
    {
        public static readonly DependencyProperty ValueProperty;
        
        static IntTextBox()
        {
            // Value defaults to 0 and binds two-way unless a binding says otherwise, so edits
            // reach the bound source without extra binding settings.
            IntTextBox.ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(IntTextBox),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
            TextProperty.OverrideMetadata(typeof(IntTextBox), new FrameworkPropertyMetadata(null, OnTextChanged));
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textbox = d as IntTextBox;
            if (!textbox.internalUpdate)
            {
                textbox.internalUpdate = true;
                try
                {
                    // if it equals null - we've changed something forcibly from code
                    // if parsing fails - we've input something stupid
                    if (e.NewValue == null)
                    {
                        textbox.Value = 0;
                    }
                    else if (int.TryParse(e.NewValue as string, out var val))
                    {
                        // Because the flag is set, OnValueChanged skips rewriting Text. Typing
                        // "042" sets Value to 42, but the text stays "042".
                        textbox.Value = val;
                    }
                }
                finally
                {
                    textbox.internalUpdate = false;
                }
            }
        }

        public int Value
        {
            get => (int)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
        private bool internalUpdate = false; // to avoid circularity
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textbox = d as IntTextBox;
            if (!textbox.internalUpdate)
            {
                textbox.internalUpdate = true;
                try
                {
                    textbox.Text = e.NewValue.ToString();
                }
                finally
                {
                    textbox.internalUpdate = false;
                }
            }
        }
        public IntTextBox()
        {
            internalUpdate = true;
            try
            {
                // Writes the initial "0" without triggering a parse back into Value.
                this.Text = this.Value.ToString();
            }
            finally
            {
                internalUpdate = false;
            }
        }
    }
}
