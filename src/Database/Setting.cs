/*
 * Maps one row of the Settings table through LINQ to SQL as a string key with a nullable string
 * value. The key is the primary key, so each key has at most one row. Setters raise change events
 * only when the value differs.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Memory4Fun.Database
{
    /// <summary>
    /// One stored setting: a value under its key.
    /// </summary>
    [Table(Name = "Settings")]
    public class Setting : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private string _Key;

        private string _Value;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public Setting() { }

        /// <summary>
        /// The key is the row's identity: LINQ to SQL refuses a changed primary key on a tracked
        /// entity, so a renamed setting needs a new row.
        /// </summary>
        [Column(Storage = "_Key", DbType = "NVarChar(50) NOT NULL", IsPrimaryKey = true)]
        public string Key
        {
            get { return this._Key; }
            set
            {
                if (this._Key != value)
                {
                    this.SendPropertyChanging();
                    this._Key = value;
                    this.SendPropertyChanged("Key");
                }
            }
        }

        [Column(Storage = "_Value", DbType = "NVarChar(200)")]
        public string Value
        {
            get { return this._Value; }
            set
            {
                // Null is stored as a database null and differs from an empty string, so switching
                // between them counts as a change.
                if (this._Value != value)
                {
                    this.SendPropertyChanging();
                    this._Value = value;
                    this.SendPropertyChanged("Value");
                }
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging != null)
                this.PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
