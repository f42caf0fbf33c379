/*
 * Trainer qualification; Beautified renders Codice "X" with Descrizione "Y" as "X (Y)".
 */
namespace Bradevex
{
    public class Qualifica
    {
        public string Codice { get; set; }
        public string Descrizione { get; set; }
        public string Beautified
        {
            get
            {
                return $"{Codice} ({Descrizione})";
            }
        }
    }
}
