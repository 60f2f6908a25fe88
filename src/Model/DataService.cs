/*
 * Reads and updates key/value setting rows, opening and disposing a new database context inside
 * each call, so no context or state is kept between calls.
 */
using System.Linq;
using Memory4Fun.Database;

namespace Memory4Fun.Model
{
    public class DataService:IDataService
    {
        public void SaveSettings(string key, string value)
        {
            using (Memory4FunContext context = new Memory4FunContext(Memory4FunContext.ConnectionString))
            {
                Setting s = context.Settings.Where(x => x.Key == key).SingleOrDefault();
                // Unknown keys are left alone rather than inserted, and SingleOrDefault throws if
                // more than one row has the key.
                if (s == null)
                {
                    return;
                }

                s.Value = value;
                context.SubmitChanges();
            }
        }

        public Setting GetSettings(string key)
        {
            Setting s;
            using (Memory4FunContext context = new Memory4FunContext(Memory4FunContext.ConnectionString))
            {
                 s = context.Settings.Where(x => x.Key == key).SingleOrDefault();
            }

            return s;
        }


    }
}
