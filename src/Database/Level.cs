/*
 * Maps one row of the Levels table through LINQ to SQL. The key has two parts, so one level Id
 * appears once per language, each row carrying its own Description. Rows and Columns are nullable
 * ints, so a size may be missing. Setters skip equal values and otherwise raise PropertyChanging,
 * write the field, then raise PropertyChanged.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Memory4Fun.Database
{
    /// <summary>
    /// A difficulty level: the grid has Rows x Columns cards. Keyed by Id and Language, as Category.
    /// </summary>
    [Table(Name = "Levels")]
    public class Level : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private int _Id;

        private int _Language;

        private string _Description;

        private int? _Rows;

        private int? _Columns;

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public Level() { }

        /// <summary>
        /// Not database-generated: the code must supply Id, and together with Language it must be
        /// unique.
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
        /// Second part of the key: Id 2 with Language 1 and Id 2 with Language 3 are two separate
        /// rows.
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
        /// Nullable: reading Rows.Value on a level whose Rows is null throws, so a card count Rows
        /// x Columns needs both to have values (for example 4 x 5 gives 20).
        /// </summary>
        [Column(Storage = "_Rows", DbType = "Int")]
        public int? Rows
        {
            get { return this._Rows; }
            set
            {
                // Lifted int? comparison: clearing a value to null raises both events, while null
                // over null raises none.
                if (this._Rows != value)
                {
                    this.SendPropertyChanging();
                    this._Rows = value;
                    this.SendPropertyChanged("Rows");
                }
            }
        }

        [Column(Storage = "_Columns", DbType = "Int")]
        public int? Columns
        {
            get { return this._Columns; }
            set
            {
                if (this._Columns != value)
                {
                    this.SendPropertyChanging();
                    this._Columns = value;
                    this.SendPropertyChanged("Columns");
                }
            }
        }

        /// <summary>
        /// All setters share this one empty-name arguments object.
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
