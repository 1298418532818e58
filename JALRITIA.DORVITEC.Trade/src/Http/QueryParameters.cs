/*
 * Collects query values and renders them as an escaped query string. GetInstance starts an empty
 * set, and Add returns the same instance so calls can be chained. ToUrl writes name=value pairs
 * joined by "&", escaping values with Uri.EscapeDataString but writing names as given. For
 * example, a=1 and b="x y" render as "a=1&b=x%20y". Adding the same key twice keeps only the last
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JALRITIA.DORVITEC.Trade.Http
{
    public class QueryParameters
    {
        private Dictionary<String, String> parameters;

        private QueryParameters()
        {
            this.parameters = new Dictionary<String, String> { };
        }

        public static QueryParameters GetInstance()
        {
            return new QueryParameters();
        }

        public QueryParameters Add(String key, String value)
        {
            // The indexer assignment overwrites an existing key instead of throwing as
            // Dictionary.Add would.
            this.parameters[key] = value;
            return this;
        }

        public String ToUrl()
        {
            StringBuilder stringBuilder = new StringBuilder();
            foreach (var name in this.parameters.Keys)
            {
                stringBuilder.Append(name).Append("=")
                    .Append(Uri.EscapeDataString(this.parameters[name]))
                    .Append("&");
            }

            // Removes the trailing "&" after the last pair. This only runs when at least one pair
            // was written.
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            }

            return stringBuilder.ToString();
        }
    }
}
