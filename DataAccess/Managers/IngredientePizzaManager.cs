/*
 * Gives IngredientePizza rows create, update, delete and query operations, each on a short-lived
 * Model context that is disposed before the method returns. The update overloads find the stored
 * row by Id and pass it, with the incoming object, to the private copy method. The list forms
 * collect every change and write them with one SaveChanges call. Queries return lists ordered by
 * lowercased Descrizione, and GetUpdatable reduces rows to UO values.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;

namespace DataAccess.Managers {
	public static class IngredientePizzaManager {

		public static void Add(IngredientePizza ingrediente) {
			using Model model = new();
			model.IngredientePizza.Add(ingrediente);
			model.SaveChanges();
		}

		public static void Add(IEnumerable<IngredientePizza> ingredienti) {
			using Model model = new();
			// AddRange stages every element and writes them in one save. An empty sequence adds
			// nothing.
			model.IngredientePizza.AddRange(ingredienti);
			model.SaveChanges();
		}

		public static void Update(IngredientePizza ingrediente) {
			using Model model = new();
			IngredientePizza? old = model.IngredientePizza.Where(o => o.Id == ingrediente.Id)
														  .SingleOrDefault();
			// When no stored row has this Id, nothing happens, and callers get no signal that the
			// update was skipped.
			if (old != null) {
				Update(old, ingrediente);
				model.SaveChanges();
			}
		}

		public static void Update(IEnumerable<IngredientePizza> ingredienti) {
			using Model model = new();

			foreach (IngredientePizza ingrediente in ingredienti) {
				IngredientePizza? old = model.IngredientePizza.Where(o => o.Id == ingrediente.Id)
															  .SingleOrDefault();
				if (old != null) {
					Update(old, ingrediente);
				}
			}

			model.SaveChanges();
		}

		/// <summary>
		/// Copies six fields from the incoming object onto the tracked row. The context picks up
		/// these changes and writes them on the caller's SaveChanges.
		/// </summary>
		private static void Update(IngredientePizza oldIngrediente, IngredientePizza newIngrediente) {
			oldIngrediente.Attivo = newIngrediente.Attivo;
			oldIngrediente.VisibileACliente = newIngrediente.VisibileACliente;
			oldIngrediente.Costo = newIngrediente.Costo;
			oldIngrediente.UltimaModifica = newIngrediente.UltimaModifica;
			oldIngrediente.Descrizione = newIngrediente.Descrizione;
			oldIngrediente.Foto = newIngrediente.Foto;
		}

		public static void Remove(string Id) {
			using Model model = new();
			IngredientePizza? ingrediente = model.IngredientePizza.Where(o => o.Id == Id)
																  .SingleOrDefault();
			// Removing a missing Id does nothing and raises no error.
			if (ingrediente != null) {
				model.IngredientePizza.Remove(ingrediente);
				model.SaveChanges();
			}
		}

		public static void Remove(IEnumerable<string> Ids) {
			using Model model = new();

			foreach (string Id in Ids) {
				IngredientePizza? ingrediente = model.IngredientePizza.Where(o => o.Id == Id)
																	  .SingleOrDefault();
				if (ingrediente != null) {
					model.IngredientePizza.Remove(ingrediente);
				}
			}

			model.SaveChanges();
		}

		public static List<IngredientePizza> GetAll(string Descrizione) {
			using Model model = new();
			// An empty string means no filter: all rows are returned, ordered by Descrizione
			// without regard to case.
			if (Descrizione.Equals(string.Empty)) {
				List<IngredientePizza> ingredienti = new();
				ingredienti.AddRange(model.IngredientePizza.OrderBy(o => o.Descrizione.ToLower()));
				return ingredienti;
			}

			// The filter and the ordering both lowercase, so "MOZZ" and "mozz" match the same
			// rows.
			return new List<IngredientePizza>(model.IngredientePizza.Where(o => o.Descrizione.ToLower().Contains(Descrizione.ToLower()))
																	.OrderBy(o => o.Descrizione.ToLower()));
		}

		public static IngredientePizza? Get(string Id) {
			using Model model = new();
			return model.IngredientePizza.Where(o => o.Id == Id)
										 .SingleOrDefault();
		}

		public static List<IngredientePizza>? GetAllAttive() {
			using Model model = new();
			List<IngredientePizza> ingredienti = new();
			// Only rows with Attivo greater than zero are kept; for example, 1 is active and 0 is
			// not.
			ingredienti.AddRange(model.IngredientePizza.Where(o => o.Attivo > 0)
													   .OrderBy(o => o.Descrizione.ToLower()));
			return ingredienti;
		}

		public static List<UO> GetUpdatable() {
			using Model model = new();
			List<UO> uos = new();
			List<IngredientePizza> ingredientiPizza = new();
			// Loads all rows first, so the Guid parsing and the GetDate call run in memory on
			// every stored entry.
			ingredientiPizza.AddRange(model.IngredientePizza);
			foreach (IngredientePizza ingrediente in ingredientiPizza) {
				// Each Id must parse as a GUID, or Guid.Parse throws and the whole call fails.
				uos.Add(new UO(Guid.Parse(ingrediente.Id), ingrediente.UltimaModifica.GetDate()));
			}

			return uos;
		}

	}
}
