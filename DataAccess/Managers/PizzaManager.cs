/*
 * Manages Pizza rows with a new Model context on each call. Updates copy incoming values onto
 * stored rows, and reads return pizzas with their TipoPizza loaded. List reads sort first by
 * lowercased TipoPizza description and then by lowercased Nome, so pizzas of one type sit
 * together. Adds clear the TipoPizza navigation on the caller's objects before inserting, which
 * leaves IdTipoPizza as the only link to the type.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;
using Microsoft.EntityFrameworkCore;

namespace DataAccess.Managers {
	public static class PizzaManager {
		public static void Add(Pizza pizza) {
			using Model model = new();
			// Clearing the navigation keeps Add from also marking the attached TipoPizza object as
			// new, so the type is linked only through IdTipoPizza. This changes the caller's
			// object.
			pizza.TipoPizza = null;
			model.Pizza.Add(pizza);
			model.SaveChanges();
		}

		public static void Add(IEnumerable<Pizza> pizze) {
			// Every element has its navigation cleared before the context opens, for the same
			// reason as in the single Add.
			foreach (Pizza pizza in pizze) {
				pizza.TipoPizza = null;
			}

			using Model model = new();
			model.Pizza.AddRange(pizze);
			model.SaveChanges();
		}

		public static void Update(Pizza pizza) {
			using Model model = new();
			Pizza? old = model.Pizza.Where(o => o.Id == pizza.Id)
									.SingleOrDefault();
			if (old != null) {
				Update(old, pizza);
				model.SaveChanges();
			}
		}

		public static void Update(IEnumerable<Pizza> pizze) {
			using Model model = new();

			foreach (Pizza pizza in pizze) {
				Pizza? old = model.Pizza.Where(o => o.Id == pizza.Id)
										.SingleOrDefault();
				if (old != null) {
					Update(old, pizza);
				}
			}

			model.SaveChanges();
		}

		/// <summary>
		/// Copies eight fields, including Nome and IdTipoPizza. The TipoPizza navigation itself is
		/// not copied, so a change of type travels through the foreign key.
		/// </summary>
		private static void Update(Pizza oldPizza, Pizza newPizza) {
			oldPizza.Attivo = newPizza.Attivo;
			oldPizza.VisibileACliente = newPizza.VisibileACliente;
			oldPizza.Costo = newPizza.Costo;
			oldPizza.UltimaModifica = newPizza.UltimaModifica;
			oldPizza.Descrizione = newPizza.Descrizione;
			oldPizza.Foto = newPizza.Foto;
			oldPizza.IdTipoPizza = newPizza.IdTipoPizza;
			oldPizza.Nome = newPizza.Nome;
		}

		public static void Remove(string Id) {
			using Model model = new();
			Pizza? pizza = model.Pizza.Where(o => o.Id == Id)
									  .SingleOrDefault();
			if (pizza != null) {
				model.Pizza.Remove(pizza);
				model.SaveChanges();
			}
		}

		public static void Remove(IEnumerable<string> Ids) {
			using Model model = new();

			foreach (string Id in Ids) {
				Pizza? pizza = model.Pizza.Where(o => o.Id == Id)
										  .SingleOrDefault();
				if (pizza != null) {
					model.Pizza.Remove(pizza);
				}
			}

			model.SaveChanges();
		}

		public static List<Pizza> GetAll(string Nome) {
			using Model model = new();
			// An empty Nome lists every pizza. Otherwise the match below is a case-insensitive
			// substring search on Nome.
			if (Nome.Equals(string.Empty)) {
				List<Pizza> pizze = new();
				// Include loads TipoPizza in the same query, so each returned pizza carries its
				// type after the context is gone. For example, Margherita and Diavola of type
				// "Rosse" and Bufala of type "Bianche" come back as Bufala, Diavola, Margherita.
				pizze.AddRange(model.Pizza.Include("TipoPizza")
										  .OrderBy(o => o.TipoPizza.Descrizione.ToLower())
										  .ThenBy(o => o.Nome.ToLower()));
				return pizze;
			}

			List<Pizza> pizzeByNome = new();
			pizzeByNome.AddRange(model.Pizza.Include("TipoPizza")
									  .Where(o => o.Nome.ToLower().Contains(Nome.ToLower()))
									  .OrderBy(o => o.TipoPizza.Descrizione.ToLower())
									  .ThenBy(o => o.Nome.ToLower()));
			return pizzeByNome;
		}

		public static Pizza? Get(string Id) {
			using Model model = new();
			return model.Pizza.Include("TipoPizza")
							  .Where(o => o.Id == Id)
							  .SingleOrDefault();
		}

		public static List<Pizza>? GetAllAttiveByNome(string nome) {
			using Model model = new();
			List<Pizza> pizze = new();
			// Applies the Nome substring filter and the Attivo-above-zero rule together. An empty
			// nome is not special-cased here, but an empty substring matches every name.
			pizze.AddRange(model.Pizza.Include("TipoPizza")
									  .Where(o => o.Nome.ToLower().Contains(nome.ToLower()) && o.Attivo > 0)
									  .OrderBy(o => o.TipoPizza.Descrizione.ToLower())
									  .ThenBy(o => o.Nome.ToLower()));
			return pizze;
		}

		public static List<Pizza>? GetAllAttive() {
			using Model model = new();
			List<Pizza> pizze = new();
			pizze.AddRange(model.Pizza.Include("TipoPizza")
									  .Where(o => o.Attivo > 0)
									  .OrderBy(o => o.TipoPizza.Descrizione.ToLower())
									  .ThenBy(o => o.Nome.ToLower()));
			return pizze;
		}

		public static List<UO> GetUpdatable() {
			using Model model = new();
			List<UO> uos = new();
			List<Pizza> pizze = new();
			// Loads pizzas without TipoPizza, since only Id and UltimaModifica are read. An Id
			// that is not a GUID makes Guid.Parse throw.
			pizze.AddRange(model.Pizza);
			foreach (Pizza pizza in pizze) {
				uos.Add(new UO(Guid.Parse(pizza.Id), pizza.UltimaModifica.GetDate()));
			}

			return uos;
		}
	}
}
