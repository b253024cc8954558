/*
 * Carries a StatisticaGiornaliera across the wire. The copy constructor copies the totals and
 * counts, and turns each of the three name-to-quantity dictionaries into a list of
 * OggettoConsumabile. GetStatistica does the reverse. A value comes back unchanged as long as each
 * list still holds distinct names when it is converted back.
 */
using DataAccess.Objects;
using DataAccess.Utilities;

namespace DataAccessRemote.Objects
{
    public class StatisticaGiornalieraSerializzabile
    {
        public decimal Sconti { get; set; }
        public decimal Sovrapprezzi { get; set; }

        public decimal IncassiTavoli { get; set; }
        public decimal IncassiAsporto { get; set; }
        public decimal IncassiBanco { get; set; }

        public int NumeroConti { get; set; }
        public int NumeroCoperti { get; set; }

        public int NumeroComande { get; set; }

        public List<OggettoConsumabile> PortateConsumate { get; set; }
        public List<OggettoConsumabile> BevandeConsumate { get; set; }
        public List<OggettoConsumabile> PizzeConsumate { get; set; }

        /// <summary>
        /// Leaves the three lists null, so GetStatistica throws in its first loop unless a
        /// deserializer has filled them.
        /// </summary>
        public StatisticaGiornalieraSerializzabile() { }
        public StatisticaGiornalieraSerializzabile(StatisticaGiornaliera statisticaGiornaliera)
        {
            Sconti = statisticaGiornaliera.Sconti;
            Sovrapprezzi = statisticaGiornaliera.Sovrapprezzi;

            IncassiTavoli = statisticaGiornaliera.IncassiTavoli;
            IncassiAsporto = statisticaGiornaliera.IncassiAsporto;
            IncassiBanco = statisticaGiornaliera.IncassiBanco;

            NumeroConti = statisticaGiornaliera.NumeroConti;
            NumeroComande = statisticaGiornaliera.NumeroComande;
            NumeroCoperti = statisticaGiornaliera.NumeroCoperti;

            PortateConsumate = new();
            BevandeConsumate = new();
            PizzeConsumate = new();

            // Each dictionary entry becomes one OggettoConsumabile built from its key and value,
            // in the dictionary's enumeration order, so a dictionary with two names gives a list
            // of two items.
            foreach (var item in statisticaGiornaliera.PortateConsumate)
            {
                PortateConsumate.Add(new OggettoConsumabile(item.Key, item.Value));
            }
            foreach (var item in statisticaGiornaliera.BevandeConsumate)
            {
                BevandeConsumate.Add(new OggettoConsumabile(item.Key, item.Value));
            }
            foreach (var item in statisticaGiornaliera.PizzeConsumate)
            {
                PizzeConsumate.Add(new OggettoConsumabile(item.Key, item.Value));
            }
        }
        public StatisticaGiornaliera GetStatistica()
        {
            // The new dictionaries use the default string comparer, so names that differ only in
            // case stay separate entries.
            var o = new StatisticaGiornaliera
            {
                Sconti = Sconti,
                Sovrapprezzi = Sovrapprezzi,

                IncassiTavoli = IncassiTavoli,
                IncassiAsporto = IncassiAsporto,
                IncassiBanco = IncassiBanco,

                NumeroConti = NumeroConti,
                NumeroComande = NumeroComande,
                NumeroCoperti = NumeroCoperti,

                PortateConsumate = new Dictionary<string, int>(),
                BevandeConsumate = new Dictionary<string, int>(),
                PizzeConsumate = new Dictionary<string, int>()
            };

            // Dictionary.Add throws ArgumentException on a repeated name and ArgumentNullException
            // on a null one, so a list received from outside must not repeat names.
            foreach (var item in PortateConsumate)
            {
                o.PortateConsumate.Add(item.Nome, item.Quantita);
            }
            foreach (var item in BevandeConsumate)
            {
                o.BevandeConsumate.Add(item.Nome, item.Quantita);
            }
            foreach (var item in PizzeConsumate)
            {
                o.PizzeConsumate.Add(item.Nome, item.Quantita);
            }

            return o;
        }
    }
}
