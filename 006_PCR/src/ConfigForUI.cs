/*
 * Holds a leaf_size value and serialises it to JSON with one key named by nameof(leaf_size).
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PCR
{
    public class ConfigForUI
    {
        public double leaf_size;

        public ConfigForUI()
        {

        }
        public string ToJsonString()
        {
            JObject pcr_data = new JObject
            {
                { nameof(leaf_size), leaf_size }
            };
            return pcr_data.ToString();
        }
    }
}
