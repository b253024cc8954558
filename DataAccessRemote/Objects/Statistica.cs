using OxyPlot;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa la struttura delle statistiche
    /// </summary>
    public class Statistica
    {
        /// <summary>
        /// Incassi
        /// </summary>
        public decimal Incassi { get; set; }
        /// <summary>
        /// Sconti
        /// </summary>
        public decimal Sconti { get; set; }
        /// <summary>
        /// Sovrapprezzi
        /// </summary>
        public decimal Sovrapprezzi { get; set; }
        /// <summary>
        /// Indica il numero di conti saldati
        /// </summary>
        public int NumeroContiSaldati { get; set; }
        /// <summary>
        /// Indica il numero di coperti
        /// </summary>
        public int NumeroCoperti { get; set; }
        /// <summary>
        /// Indica il numero di comande
        /// </summary>
        public int NumeroComande { get; set; }
        /// <summary>
        /// Punti delle statistiche dei coperti
        /// </summary>
        public List<DataPoint> PuntiStatisticheCoperti { get; set; }
        /// <summary>
        /// Punti dell'incasso mensile
        /// </summary>
        public List<DataPoint> PuntiIncassiMensili { get; set; }
        /// <summary>
        /// Punti dei tavoli
        /// </summary>
        public List<DataPoint> PuntiTavoli { get; set; }
        /// <summary>
        /// Punti Asporti
        /// </summary>
        public List<DataPoint> PuntiAsporto { get; set; }
        /// <summary>
        /// Punti banco
        /// </summary>
        public List<DataPoint> PuntiBanco { get; set; }
        /// <summary>
        /// Portate consumate
        /// </summary>
        public Dictionary<string, int> PortateConsumate { get; set; }
        /// <summary>
        /// Bevande consumate
        /// </summary>
        public Dictionary<string, int> BevandeConsumate { get; set; }
        /// <summary>
        /// Pizze consumate
        /// </summary>
        public Dictionary<string, int> PizzeConsumate { get; set; }
        /// <summary>
        /// Indica gli incassi asporto
        /// </summary>
        public decimal IncassiAsporto => Convert.ToDecimal(PuntiAsporto.Sum(o => o.Y));
        /// <summary>
        /// Indica gli incassi tavoli
        /// </summary>
        public decimal IncassiTavoli => Convert.ToDecimal(PuntiTavoli.Sum(o => o.Y));
        /// <summary>
        /// Indica gli incassi banco
        /// </summary>
        public decimal IncassiBanco => Convert.ToDecimal(PuntiBanco.Sum(o => o.Y));
    }

    /// <summary>
    /// Classe che implementa la struttura delle statistiche giornaliere
    /// </summary>
    public class StatisticaGiornaliera
    {
        /// <summary>
        /// Sconti
        /// </summary>
        public decimal Sconti { get; set; }
        /// <summary>
        /// Sovrapprezzi
        /// </summary>
        public decimal Sovrapprezzi { get; set; }
        /// <summary>
        /// Incassi tavoli
        /// </summary>
        public decimal IncassiTavoli { get; set; }
        /// <summary>
        /// Incassi asporto
        /// </summary>
        public decimal IncassiAsporto { get; set; }
        /// <summary>
        /// Incassi banco
        /// </summary>
        public decimal IncassiBanco { get; set; }
        /// <summary>
        /// Indica il numero di conti
        /// </summary>
        public int NumeroConti { get; set; }
        /// <summary>
        /// Indica il numero di coperti
        /// </summary>
        public int NumeroCoperti { get; set; }
        /// <summary>
        /// Indica il numero di comande
        /// </summary>
        public int NumeroComande { get; set; }
        /// <summary>
        /// Portate consumate
        /// </summary>
        public Dictionary<string, int> PortateConsumate { get; set; }
        /// <summary>
        /// Bevande consumate
        /// </summary>
        public Dictionary<string, int> BevandeConsumate { get; set; }
        /// <summary>
        /// Pizze consumate
        /// </summary>
        public Dictionary<string, int> PizzeConsumate { get; set; }
    }
}
