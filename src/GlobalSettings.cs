/*
 * A string-to-string settings dictionary with case-insensitive keys, filled from JSON. ChapterName
 * and LastRefreshTime are marked to be left out of JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ECMCommander.Interfaces
{
    public class GlobalSettings : Dictionary<string, string>
    {
        public GlobalSettings() : base(StringComparer.CurrentCultureIgnoreCase)
        { }

        [JsonIgnore]
        public string ChapterName { get; set; }
        [JsonIgnore]
        public DateTime LastRefreshTime { get; set; }

        public static GlobalSettings FromString(string json)
        {
            // The JSON text "null" yields null. Malformed JSON makes JsonConvert throw.
            return JsonConvert.DeserializeObject<GlobalSettings>(json);
        }
    }
}
