/*
 * Maps a row of the "Categories" table for LINQ to SQL, keyed by Id and Language together. Each
 * setter acts only when the new value differs. It raises PropertyChanging before the field is
 * written and PropertyChanged with the property name after, so a listening DataContext can capture
 * the old state and then record the change.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.Linq;
using System.ComponentModel;

namespace Memory4Fun.Database
{
    [Table(Name = "Categories")]
    public class Category : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private int _Id;

        private string _Description;

        private int _Language;
        /// <summary>
        /// A single shared args instance with an empty property name serves every PropertyChanging
        /// event, so no new object is allocated per change.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public Category() { }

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
        /// This is the second key column. Together with Id it forms a composite primary key, so the
        /// same Id can appear once per Language value.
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

        /// <summary>
        /// Both raisers skip the call when no handler is attached.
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
