/*
 * Maps one row of the MemoryIcons table through LINQ to SQL. Unlike Level and MemoryColor it has a
 * single-part key and no Language column, so every language shares each symbol. Setters raise
 * PropertyChanging and PropertyChanged only when the value actually changes.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Memory4Fun.Database
{
    /// <summary>
    /// A face of the symbols category; Symbol is the glyph an open card shows.
    /// </summary>
    [Table(Name = "MemoryIcons")]
    public class MemoryIcon : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private int _Id;

        private string _Symbol;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public MemoryIcon() { }

        /// <summary>
        /// Assigned by the code, not generated by the database, so each new icon needs a unique Id
        /// before insert.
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

        [Column(Storage = "_Symbol", DbType = "NVarChar(10)")]
        public string Symbol
        {
            get { return this._Symbol; }
            set
            {
                // Compared by content; replacing null with an empty string still raises both
                // events.
                if (this._Symbol != value)
                {
                    this.SendPropertyChanging();
                    this._Symbol = value;
                    this.SendPropertyChanged("Symbol");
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
