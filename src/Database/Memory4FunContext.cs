/*
 * A LINQ to SQL context for the app's local .sdf database, exposing one Table per mapped entity
 * type. When CreateIfNotExists finds no database, it copies a database file embedded in the
 * assembly into isolated storage under FileName. If no such resource is found, it builds an empty
 * schema from the mappings instead. LogDebug can route the context's log output to a DebugWriter.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using System.IO.IsolatedStorage;

namespace Memory4Fun.Database
{
    public class Memory4FunContext : DataContext
    {
        /// <summary>
        /// The isostore: prefix points at the application's isolated storage, where
        /// CreateIfNotExists writes the file. The appdata: prefix opens the file from the install
        /// folder in read-only mode.
        /// </summary>
        public static string ConnectionString = "Data Source=isostore:/Memory4Fun.sdf";
        public static string ConnectionStringReadOnly = "Data Source=appdata:/Memory4Fun.sdf;File Mode=Read Only;";
        public static string FileName = "Memory4Fun.sdf";

        // Class constructor
        public Memory4FunContext(string connectionString) : base(connectionString) { }

        public bool CreateIfNotExists()
        {
            // Stays false when a database already exists, so the result tells the caller whether
            // one was just copied or created.
            bool crtDB = false;

            if (!DatabaseExists())
            {
                var nameList = this.GetType().Assembly.GetManifestResourceNames();
                // Matching is by suffix because manifest resource names carry a namespace prefix
                // before the file name; the first match wins.
                var name = nameList.Where(n => n.EndsWith(FileName)).FirstOrDefault();

                if (name != null)
                {
                    using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
                    {
                        if (stream != null)
                        {
                            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                            {
                                // FileMode.Create overwrites any existing file of that name in the
                                // store.
                                using (var output = new IsolatedStorageFileStream(FileName, FileMode.Create, store))
                                {
                                    using (var writer = new BinaryWriter(output))
                                    {
                                        long iFileLength = stream.Length;

                                        byte[] buffer = new byte[32];
                                        int iRead = 0;
                                        using (BinaryReader reader = new BinaryReader(stream))
                                        {
                                            // Copies in 32-byte chunks until the running count
                                            // reaches the resource length; a 100-byte file takes
                                            // reads of 32, 32, 32 and 4.
                                            while (iRead < iFileLength)
                                            {
                                                int cbRead = reader.Read(buffer, 0, 32);
                                                iRead += cbRead;
                                                writer.Write(buffer, 0, cbRead);
                                            }
                                        }
                                    }
                                }
                            }
                            crtDB = true;
                        }
                        else
                        {
                            // Il file non esiste
                            this.CreateDatabase();
                            crtDB = true;
                        }
                    }
                }
                else
                {
                    // Il file non esiste
                    this.CreateDatabase();
                    crtDB = true;
                }

            }

            return crtDB;
        }

        public bool LogDebug
        {
            set
            {
                // Only true has an effect. False leaves any existing Log in place, and each true
                // assigns a fresh DebugWriter.
                if (value)
                    Log = new DebugWriter();
            }
        }

        public Table<Category> Categories
        {
            get
            {
                // GetTable returns the context's table for the mapped type; queries built on it
                // run against the database only when they are enumerated.
                return this.GetTable<Category>();
            }
        }

        public Table<Game> Games
        {
            get
            {
                return this.GetTable<Game>();
            }
        }

        public Table<Language> Languages
        {
            get
            {
                return this.GetTable<Language>();
            }
        }

        public Table<Level> Levels
        {
            get
            {
                return this.GetTable<Level>();
            }
        }

        public Table<MemoryColor> MemoryColors
        {
            get
            {
                return this.GetTable<MemoryColor>();
            }
        }

        public Table<MemoryIcon> MemoryIcons
        {
            get
            {
                return this.GetTable<MemoryIcon>();
            }
        }

        public Table<Setting> Settings
        {
            get
            {
                return this.GetTable<Setting>();
            }
        }
    }
}
