using DataAccess.Managers;
using DataAccessRemote.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa la consegna di una pizza
    /// </summary>
    public class ConsegnaPizza : Base.Entity
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public ConsegnaPizza()
        {
            // Both lists start empty so Descrizione and GetCosto can enumerate them without null
            // checks.
            Ing = new List<IngredientePizza>();
            IngRim = new List<IngredientePizza>();
        }

        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
        /// <summary>
        /// Id della comanda
        /// </summary>
        public Guid? IdC { get; set; }
        /// <summary>
        /// Id della pizza2 o null
        /// </summary>
        public Guid? IdCP2 { get; set; }
        /// <summary>
        /// Consegna pizza2 o null
        /// </summary>
        public virtual ConsegnaPizza CP2 { get; set; }
        /// <summary>
        /// Id della pizza associata
        /// </summary>
        public Guid IdP { get; set; }
        private Pizza _pizza;
        /// <summary>
        /// Pizza
        /// </summary>
        public virtual Pizza Pz
        {
            get
            {
                // Loaded from the local store on first read and cached. A null lookup caches an
                // empty Pizza with default fields and is not retried.
                if (_pizza == null)
                    _pizza = new Pizza(PizzaManager.Get(IdP.ToString()));
                return _pizza;
            }
            set
            {
                _pizza = value;
            }
        }

        /// <summary>
        /// Data di consegna
        /// </summary>
        public DateTime? DC { get; set; }
        /// <summary>
        /// Note della consegna
        /// </summary>
        public string N { get; set; }
        /// <summary>
        /// Indica se l'elemento è stato pagato
        /// </summary>
        public bool P { get; set; }
        /// <summary>
        /// Indica se è baby pizza
        /// </summary>
        public bool IB { get; set; }
        /// <summary>
        /// Ulteriore parametro (indipendente dai precedenti) per determinare se e' stata consegnata questa pizza
        /// 0 = Non Consegnata
        /// 1 = Consegnata
        /// </summary>
        public int U { get; set; }
        /// <summary>
        /// Ingredienti
        /// </summary>
        public List<IngredientePizza> Ing { get; set; }
        /// <summary>
        /// Elenco di ingredienti da rimuovere
        /// </summary>
        public List<IngredientePizza> IngRim { get; set; }
        /// <summary>
        /// Descrizione pizza
        /// </summary>
        [JsonIgnore]
        public string Descrizione
        {
            get
            {
                // Without IdCP2 this is a whole pizza. With it, this entry is the first half and
                // CP2 the second, which has to be loaded whenever IdCP2 is set.
                if (!IdCP2.HasValue)
                {
                    if (Pz != null)
                    {
                        StringBuilder Tx = new StringBuilder();
                        // The baby suffix follows the name. The Senza heading appears only when at
                        // least one ingredient is removed.
                        Tx.Append(Pz.N + (IB ? Strings.PizzaBaby : string.Empty));
                        foreach (var o in Ing)
                            Tx.Append($"\n    +{o.D}");
                        if (IngRim.Count > 0)
                        {
                            Tx.Append($"\n    {Strings.Senza}");
                            foreach (var o in IngRim)
                                Tx.Append($"\n    -{o.D}");
                        }
                        return Tx.ToString();
                    }
                    else
                        return string.Empty;
                }
                else
                {
                    if (Pz != null && CP2.Pz != null)
                    {
                        StringBuilder Tx = new StringBuilder();
                        // Each half gets its own 1/2- line with its own additions and removals.
                        // The baby suffix is not shown for half-and-half pizzas.
                        Tx.Append(Strings.DueGusti);
                        Tx.Append($"\n1/2-{Pz.N}");
                        foreach (var o in Ing)
                            Tx.Append($"\n    +{o.D}");
                        if (IngRim.Count > 0)
                        {
                            Tx.Append($"\n    {Strings.Senza}");
                            foreach (var o in IngRim)
                                Tx.Append($"\n    -{o.D}");
                        }
                        Tx.Append($"\n1/2-{CP2.Pz.N}");
                        foreach (var o in CP2.Ing)
                            Tx.Append($"\n    +{o.D}");
                        if (CP2.IngRim.Count > 0)
                        {
                            Tx.Append($"\n    {Strings.Senza}");
                            foreach (var o in CP2.IngRim)
                                Tx.Append($"\n    -{o.D}");
                        }
                        return Tx.ToString();
                    }
                    else
                        return string.Empty;
                }
            }
        }
        /// <summary>
        /// Descrizione pizza con note
        /// </summary>
        [JsonIgnore]
        public string DescrizioneConNote
        {
            get
            {
                return Descrizione + (string.IsNullOrEmpty(N) ? "" : $"\n    ({N})");
            }
        }

        /// <summary>
        /// Restituisce il costo di questa pizza
        /// </summary>
        /// <param name="ScalaCostoIngredienti">Scala il costo degli ingredienti?</param>
        /// <param name="ScontoBaby">Sconto baby %</param>
        public decimal GetCosto(bool ScalaCostoIngredienti, int ScontoBaby)
        {
            // Base price plus additions, minus removals only when ScalaCostoIngredienti is set.
            // E.g. 6 + 1.5 - 1 = 6.5, or 7.5 without scaling.
            decimal Costo = Pz.C + Ing.Select(o => o.C).Sum() - (ScalaCostoIngredienti ? IngRim.Select(o => o.C).Sum() : decimal.Zero);
            // Half-and-half averages this half with CP2's full cost: (6.5 + 8) / 2 = 7.25. CP2's
            // own baby discount applies only when this half is not baby, since a baby pizza's
            // discount below already covers both halves.
            if (IdCP2.HasValue)
                Costo = (Costo + CP2.GetCosto(ScalaCostoIngredienti, IB ? 0 : ScontoBaby)) / 2;
            // ScontoBaby is a whole percent applied with no rounding: 20 on 7.25 gives 5.80. A
            // value of 0 leaves the cost unchanged.
            if (IB)
                Costo = Costo - (Costo * ScontoBaby / 100);
            return Costo;
        }

        /// <summary>
        /// Restituisce se questa pizza e' gia' stata consegnata
        /// </summary>
        [JsonIgnore]
        public bool Consegnata
        {
            // Delivered means DC has a value. The setter discards assignments, and U is a separate
            // flag that does not affect this.
            get { return DC != null; }
            set { }
        }

        /// <summary>
        /// Indica se la pizza non è stata ancora consegnata al cliente
        /// </summary>
        [JsonIgnore]
        public bool NonConsegnata
        {
            get { return !Consegnata; }
        }

        /// <summary>
        /// Indica se la pizza non è stata pagata
        /// </summary>
        [JsonIgnore]
        public bool NonPagata
        {
            get { return !P; }
        }
    }
}
