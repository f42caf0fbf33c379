/*
 * Trainer and city data from the training-center download. Citta pairs a city name with its
 * trainers, and CittaInList is a trainer list labelled with a city name and its first character.
 * The Beautified properties give fallback text for empty fields.
 */
using System.Collections.Generic;

namespace Bradevex
{
    public class Trainer
    {
        public string ID { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public string Telefono { get; set; }
        public string Citta { get; set; }
        public string Palestre { get; set; }
        public string Note { get; set; }
        public string Foto { get; set; }

        public string PalestreBeautified
        {
            get
            {
                // Null and empty both fall back to the placeholder text.
                if (!string.IsNullOrEmpty(Palestre))
                {
                    return Palestre;
                }
                else
                {
                    return "Nessuna palestra specificata";
                }
            }
        }
        public string NoteBeautified
        {
            get
            {
                if (!string.IsNullOrEmpty(Note))
                {
                    return Note;
                }
                else
                {
                    return "Nessuna nota specificata";
                }
            }
        }
    }

    public class Citta
    {
        public string Nome { get; set; }
        public List<Trainer> Trainers { get; set; }
    }

    public class CittaInList : List<Trainer>
    {
        public string NomeCitta { get; set; }
        public string NomeShort { get; set; }

        public CittaInList(string nome)
        {
            NomeCitta = nome;
            // The name must be non-empty, or indexing throws; "Bari" gives "B".
            NomeShort = nome[0].ToString();
        }
    }
}
