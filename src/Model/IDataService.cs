/*
 * Declares storing a string value under a key and fetching a Setting by key.
 */
using Memory4Fun.Database;

namespace Memory4Fun.Model
{
    public interface IDataService
    {
        void SaveSettings(string key, string value);
        Setting GetSettings(string key);
    }
}
