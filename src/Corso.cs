/*
 * Course record filled by JSON deserialization of the course list, with Snippet joining date and
 * place for list rows.
 */
using Newtonsoft.Json;

namespace Bradevex
{
    public class Corso
    {
        public string Titolo { get; set; }
        public string Descrizione { get; set; }
        public string Link { get; set; }
        public string Data { get; set; }
        public string Luogo { get; set; }
        public string Prezzo { get; set; }
        public bool Chiuso { get; set; }
        public string Snippet
        {
            get
            {
                // Data "X" and Luogo "Y" give "X - Y"; a null part becomes an empty string.
                return $"{Data} - {Luogo}";
            }
        }
    }
}
