/*
 * Carries a Statistica across the wire in a shape a serializer can handle. OxyPlot points become
 * MyPoint lists, the three consumption dictionaries become lists of OggettoConsumabile, and the
 * totals and counts are copied as they are. The constructor builds this shape from a Statistica
 * and GetStatistica rebuilds one, so when a field is added, both must change together.
 */
using DataAccess.Objects;
using DataAccess.Utilities;
using OxyPlot;

namespace DataAccessRemote.Objects
{
    public class StatisticaSerializzabile
    {
        public decimal Incassi { get; set; }
        public decimal Sconti { get; set; }
        public decimal Sovrapprezzi { get; set; }
        public int NumeroContiSaldati { get; set; }
        public int NumeroCoperti { get; set; }
        public int NumeroComande { get; set; }

        public List<OggettoConsumabile> PortateConsumate { get; set; }
        public List<OggettoConsumabile> BevandeConsumate { get; set; }
        public List<OggettoConsumabile> PizzeConsumate { get; set; }

        public List<MyPoint> PuntiStatisticheCoperti { get; set; }
        public List<MyPoint> PuntiIncassiMensili { get; set; }

        public List<MyPoint> PuntiTavoli { get; set; }
        public List<MyPoint> PuntiAsporto { get; set; }
        public List<MyPoint> PuntiBanco { get; set; }

        /// <summary>
        /// Leaves every list null, so GetStatistica throws unless all eight lists have been set by
        /// a deserializer or by the other constructor.
        /// </summary>
        public StatisticaSerializzabile() { }
        public StatisticaSerializzabile(Statistica statistica)
        {
            Incassi = statistica.Incassi;
            Sconti = statistica.Sconti;
            Sovrapprezzi = statistica.Sovrapprezzi;
            NumeroContiSaldati = statistica.NumeroContiSaldati;
            NumeroCoperti = statistica.NumeroCoperti;
            NumeroComande = statistica.NumeroComande;

            // Each series is converted point by point in order, so X and Y come back exactly; a
            // null series in the source Statistica throws here.
            PuntiStatisticheCoperti = MyPoint.GetListMyPoint(statistica.PuntiStatisticheCoperti);
            PuntiIncassiMensili = MyPoint.GetListMyPoint(statistica.PuntiIncassiMensili);

            PuntiTavoli = MyPoint.GetListMyPoint(statistica.PuntiTavoli);
            PuntiAsporto = MyPoint.GetListMyPoint(statistica.PuntiAsporto);
            PuntiBanco = MyPoint.GetListMyPoint(statistica.PuntiBanco);

            PortateConsumate = new();
            BevandeConsumate = new();
            PizzeConsumate = new();

            // Each entry becomes one OggettoConsumabile built from its key and value, so a
            // dictionary with three names yields a list of three items.
            foreach (var item in statistica.PortateConsumate)
            {
                PortateConsumate.Add(new OggettoConsumabile(item.Key, item.Value));
            }
            foreach (var item in statistica.BevandeConsumate)
            {
                BevandeConsumate.Add(new OggettoConsumabile(item.Key, item.Value));
            }
            foreach (var item in statistica.PizzeConsumate)
            {
                PizzeConsumate.Add(new OggettoConsumabile(item.Key, item.Value));
            }
        }
        public Statistica GetStatistica()
        {
            // The point and dictionary properties get newly built collections, so the result
            // shares no list with this object.
            var o = new Statistica
            {
                Incassi = Incassi,
                Sconti = Sconti,
                Sovrapprezzi = Sovrapprezzi,
                NumeroContiSaldati = NumeroContiSaldati,
                NumeroCoperti = NumeroCoperti,
                NumeroComande = NumeroComande,

                PuntiStatisticheCoperti = MyPoint.GetListDataPoint(this.PuntiStatisticheCoperti),
                PuntiIncassiMensili = MyPoint.GetListDataPoint(this.PuntiIncassiMensili),

                PuntiTavoli = MyPoint.GetListDataPoint(this.PuntiTavoli),
                PuntiAsporto = MyPoint.GetListDataPoint(this.PuntiAsporto),
                PuntiBanco = MyPoint.GetListDataPoint(this.PuntiBanco),

                PortateConsumate = new(),
                BevandeConsumate = new(),
                PizzeConsumate = new()
            };
            // Dictionary.Add throws on a repeated or null name, so every list must hold distinct,
            // non-null names.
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
