/*
 * Pairs a display name with a reflected property; ToString returns the name, so lists show it.
 */
using System;
using System.Reflection;
using ZakazMidador.ZakazExchangeService;

namespace ZakazMidador
{
    public class FilterEntry
    {
        public String Name { get; set; }
        public PropertyInfo Field { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
