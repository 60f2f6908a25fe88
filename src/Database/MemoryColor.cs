/*
 * Maps one row of the MemoryColors table through LINQ to SQL, keyed by the pair Id and Language,
 * so one colour can have a Description for each language while each row stores its own ColorName.
 * Setters skip equal values and otherwise raise PropertyChanging, store the value and raise
 * PropertyChanged with the property's name.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Memory4Fun.Database
{
    /// <summary>
    /// A colour for the back of the cards; ColorName is one of AllColorsHelper's names.
    /// </summary>
    [Table(Name = "MemoryColors")]
    public class MemoryColor : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private int _Id;

        private int _Language;

        private string _Description;

        private string _ColorName;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public MemoryColor() { }

        /// <summary>
        /// Assigned by the code rather than the database; unique only together with Language.
        /// </summary>
        [Column(Storage = "_Id", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int Id
        {
            get { return this._Id; }
            set
            {
                if (this._Id != value)
                {
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Second key part: Id 1 with Language 1 and Id 1 with Language 2 are two rows, one per
        /// language.
        /// </summary>
        [Column(Storage = "_Language", DbType = "Int NOT NULL", IsPrimaryKey = true)]
        public int Language
        {
            get { return this._Language; }
            set
            {
                if (this._Language != value)
                {
                    this.SendPropertyChanging();
                    this._Language = value;
                    this.SendPropertyChanged("Language");
                }
            }
        }

        [Column(Storage = "_Description", DbType = "NVarChar(100)")]
        public string Description
        {
            get { return this._Description; }
            set
            {
                if (this._Description != value)
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Nullable text of up to 50 characters, matched elsewhere against colour names.
        /// </summary>
        [Column(Storage = "_ColorName", DbType = "NVarChar(50)")]
        public string ColorName
        {
            get { return this._ColorName; }
            set
            {
                // Ordinal string comparison: a name that differs only in letter case counts as a
                // change and raises both events.
                if (this._ColorName != value)
                {
                    this.SendPropertyChanging();
                    this._ColorName = value;
                    this.SendPropertyChanged("ColorName");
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
