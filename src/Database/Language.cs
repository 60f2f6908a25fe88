/*
 * Maps one row of the Languages table through LINQ to SQL: an integer key plus two nullable
 * strings, Culture and Description. Setters skip equal values; otherwise they raise
 * PropertyChanging, store the value, then raise PropertyChanged with the property's name.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Memory4Fun.Database
{
    /// <summary>
    /// A language the app is shown in, with the culture that picks its strings.
    /// </summary>
    [Table(Name = "Languages")]
    public class Language : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private int _Id;

        private string _Culture;

        private string _Description;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public Language() { }

        /// <summary>
        /// Unlike Game.Id this key is not database-generated, so a new Language must be given a
        /// unique Id before it is inserted.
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

        [Column(Storage = "_Culture", DbType = "NVarChar(10)")]
        public string Culture
        {
            get { return this._Culture; }
            set
            {
                // Compared by string content; null and an empty string are different values here.
                if (this._Culture != value)
                {
                    this.SendPropertyChanging();
                    this._Culture = value;
                    this.SendPropertyChanged("Culture");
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
        /// Raised with the shared empty-name arguments, so listeners learn that something will
        /// change but not what.
        /// </summary>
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
