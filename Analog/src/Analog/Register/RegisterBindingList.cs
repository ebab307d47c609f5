using System.Collections.Generic;
using System.ComponentModel;

namespace Analog.Register
{
    /// <summary>
    /// One row of a register grid: Name is "NAME (XX)" with XX the hex address, Value the
    /// register value as text ("0x001A" in hex format, "26" in decimal).
    /// </summary>
    public class RegisterBindingItem : INotifyPropertyChanged
    {
        private string m_name;
        private string m_value;
        internal readonly RegisterInfo Register;

        public event PropertyChangedEventHandler PropertyChanged;

        internal RegisterBindingItem(RegisterInfo register)
        {
            Register = register;
            m_name = register.DisplayName;
            m_value = register.FormattedValue;
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; OnPropertyChanged("Name"); }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; OnPropertyChanged("Value"); }
        }

        private void OnPropertyChanged(string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }
    }

    /// <summary>
    /// The registers a grid shows, in map order.
    /// </summary>
    public class RegisterBindingList : BindingList<RegisterBindingItem>
    {
        /// <summary>
        /// The plain register names (without the address), one per row in row order.
        /// </summary>
        public List<string> GetRegNames()
        {
            List<string> names = new List<string>();
            foreach (RegisterBindingItem item in this)
            {
                names.Add(item.Register.Name);
            }
            return names;
        }
    }

    /// <summary>
    /// One row of the field grid: Name is "FIELD [hi:lo]", Value the field value in hex without a
    /// prefix, which is how the grid validates edits.
    /// </summary>
    public class FieldBindingItem : INotifyPropertyChanged
    {
        private string m_value;
        internal readonly RegisterFieldInfo Field;

        public event PropertyChangedEventHandler PropertyChanged;

        internal FieldBindingItem(RegisterFieldInfo field, int fieldValue)
        {
            Field = field;
            m_value = fieldValue.ToString("X");
        }

        public string Name
        {
            get { return Field.DisplayName; }
        }

        public string Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }
    }
}
