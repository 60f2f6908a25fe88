/*
 * Maps one row of the Games table through LINQ to SQL. Each property reads and writes the private
 * field named as Storage in its Column attribute. A setter does nothing when the value is
 * unchanged; otherwise it raises PropertyChanging, writes the field, then raises PropertyChanged
 * with its own name, so the context's change tracking and any binding see the edit. Id is
 * generated by the database on insert, Category and Level are nullable, and the other numbers are
 * NOT NULL columns.
 */
using System;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace Memory4Fun.Database
{
    /// <summary>
    /// A finished game, as the leaderboard lists it.
    /// </summary>
    [Table(Name = "Games")]
    public class Game : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Database-generated: on a new Game it stays 0 until the insert is submitted, and then the
        /// context fills in the identity value.
        /// </summary>
        private int _Id;

        private DateTime _Data;

        private string _Player;

        private int? _Category;

        private int? _Level;

        private int _Attempts;

        private int _TimeRemaining;

        private int _Score;

        /// <summary>
        /// One shared instance with an empty property name, reused by every setter, so raising
        /// PropertyChanging allocates nothing and does not say which property changes.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public Game() { }

        /// <summary>
        /// Storage makes LINQ to SQL write _Id directly when it loads a row, so loading does not
        /// run the setter or raise its events.
        /// </summary>
        [Column(Storage = "_Id", DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id
        {
            get { return this._Id; }
            set
            {
                // Equal values return early, so no event fires and the context does not see the
                // row as changed.
                if (this._Id != value)
                {
                    // Changing must precede the write so the context can keep the original state
                    // before the field changes.
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        [Column(Storage = "_Data", DbType = "DateTime NOT NULL")]
        public DateTime Data
        {
            get { return this._Data; }
            set
            {
                if (this._Data != value)
                {
                    this.SendPropertyChanging();
                    this._Data = value;
                    this.SendPropertyChanged("Data");
                }
            }
        }

        [Column(Storage = "_Player", DbType = "NVarChar(100)")]
        public string Player
        {
            get { return this._Player; }
            set
            {
                // String != compares contents, not references; null and an empty string still
                // count as different, so switching between them raises both events.
                if (this._Player != value)
                {
                    this.SendPropertyChanging();
                    this._Player = value;
                    this.SendPropertyChanged("Player");
                }
            }
        }

        [Column(Storage = "_Category", DbType = "Int")]
        public int? Category
        {
            get { return this._Category; }
            set
            {
                // Lifted comparison on int?: null differs from every number and two nulls are
                // equal, so setting null over null raises nothing, while 3 over null raises both
                // events.
                if (this._Category != value)
                {
                    this.SendPropertyChanging();
                    this._Category = value;
                    this.SendPropertyChanged("Category");
                }
            }
        }

        [Column(Storage = "_Level", DbType = "Int")]
        public int? Level
        {
            get { return this._Level; }
            set
            {
                if (this._Level != value)
                {
                    this.SendPropertyChanging();
                    this._Level = value;
                    this.SendPropertyChanged("Level");
                }
            }
        }

        [Column(Storage = "_Attempts", DbType = "Int NOT NULL")]
        public int Attempts
        {
            get { return this._Attempts; }
            set
            {
                if (this._Attempts != value)
                {
                    this.SendPropertyChanging();
                    this._Attempts = value;
                    this.SendPropertyChanged("Attempts");
                }
            }
        }

        [Column(Storage = "_TimeRemaining", DbType = "Int NOT NULL")]
        public int TimeRemaining
        {
            get { return this._TimeRemaining; }
            set
            {
                if (this._TimeRemaining != value)
                {
                    this.SendPropertyChanging();
                    this._TimeRemaining = value;
                    this.SendPropertyChanged("TimeRemaining");
                }
            }
        }

        [Column(Storage = "_Score", DbType = "Int NOT NULL")]
        public int Score
        {
            get { return this._Score; }
            set
            {
                if (this._Score != value)
                {
                    this.SendPropertyChanging();
                    this._Score = value;
                    this.SendPropertyChanged("Score");
                }
            }
        }

        /// <summary>
        /// Virtual, so a derived entity can change how the changing notice is raised; it passes the
        /// shared empty-name arguments.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (this.PropertyChanging != null)
                this.PropertyChanging(this, emptyChangingEventArgs);
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            // A new arguments object per call carries the property name that bindings and
            // listeners match against.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
