/*
 * JSON shapes for Places autocomplete responses, mapped by Newtonsoft.Json attributes. Predictions
 * holds the status and the list. Each Prediction carries a description, place id, matched
 * substrings, terms and types. ToString returns Description, so views that print items show the
 * place text.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace VTP.Droid.GooglePlaces
{
    public class Prediction
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("place_id")]
        public string Place_id { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// No attribute here, so Newtonsoft.Json matches by property name, which already equals the
        /// JSON key.
        /// </summary>
        public List<PredictionMatchedSubstring> matched_substrings { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("terms")]
        public List<PredictionTerm> Terms { get; set; }

        [JsonProperty("types")]
        public List<string> Types { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// Offset and Length give a span within the description; offset 0 and length 4 cover its first
    /// four characters.
    /// </summary>
    public class PredictionMatchedSubstring
    {
        [JsonProperty("length")]
        public int Length { get; set; }

        [JsonProperty("offset")]
        public int Offset { get; set; }
    }

    /// <summary>
    /// Deserialization target for the whole response; predictions stays null when the JSON has no
    /// such key.
    /// </summary>
    public class Predictions
    {
        [JsonProperty("status")]
        public string status { get; set; }

        [JsonProperty("predictions")]
        public List<Prediction> predictions { get; set; }
    }

    public class PredictionTerm
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
