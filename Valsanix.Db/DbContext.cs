/*
 * Keeps places and routes in memory and saves the whole object as indented JSON text with
 * Newtonsoft.Json. Loading reads a file and deserializes a new instance, in async and blocking
 * forms.
 */
using Newtonsoft.Json;
using Valsanix.Db.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Valsanix.Db
{
    public class DbContext
    {
        public List<Place> Places { get; set; } = new List<Place>();
        public List<Route> Routes { get; set; } = new List<Route>();

        public DbContext()
        {
        }

        public async Task SaveToFile(string fileName)
        {
            await File.WriteAllTextAsync(fileName, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public static async Task<DbContext> LoadFromFile(string fileName)
        {
            var loadedFile = await File.ReadAllTextAsync(fileName);
            // The lists start empty and keep that value unless the JSON supplies them, so a file
            // without routes still loads with an empty Routes list.
            return JsonConvert.DeserializeObject<DbContext>(loadedFile);
        }

        public static DbContext LoadFromFileSync(string fileName)
        {
            var loadedFile = File.ReadAllText(fileName);
            return JsonConvert.DeserializeObject<DbContext>(loadedFile);
        }
    }
}
