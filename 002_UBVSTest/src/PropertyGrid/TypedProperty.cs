/*
 * Wraps one named value of a fixed runtime type for the property grid. Whenever a different value
 * is assigned, it raises both a ValueChanged event and a property change notification for Value.
 * Derived classes can redirect storage by overriding ValueInternal.
 */
using System;
using UBVS.WpfUtils;

namespace UBVSTest.PropertyGrid
{
    public class TypedProperty : ViewModelBase
    {
        public event EventHandler ValueChanged;
        internal void OnValueChanged()
        {
            var handler = ValueChanged;
            handler?.Invoke(this, EventArgs.Empty);
            OnPropertyChanged(nameof(Value));
        }

        public TypedProperty(Type type, string name)
        {
            this.Type = type;
            this.Name = name;
        }

        public Type Type { get; set; }
        public string Name { get; set; }
        public virtual string Description => null;
        public object Value
        {
            get => ValueInternal;
            set
            {
                // The value's runtime type must equal Type exactly. For a property of type long,
                // assigning the int 5 throws ArgumentException.
                if (value.GetType() == this.Type)
                {
                    // Assigning an equal value raises no events.
                    if (!Equals(ValueInternal, value))
                    {
                        this.ValueInternal = value;
                        OnValueChanged();
                    }
                    // else the value is the same
                }
                else throw new ArgumentException("Invalid Value");
            }
        }
        protected virtual object ValueInternal { get; set; }
        public override string ToString()
        {
            return this.Type.Name + " " + this.Name + ": " + Value.ToString();
        }
    }

}
