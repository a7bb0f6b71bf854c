/*
 * Holds a list of forecast strings, which stays null until it is assigned.
 */
using System.Collections.Generic;

namespace NumerosDeLaSuerteNS.Entities
{
   public  class Historial
    {
        public List<string> Pronosticos { get; set; }
    }
}
