/*
 * Reads and writes Ingrediente rows through a Model context that each method creates and disposes
 * itself, so returned objects outlive their context. Updates fetch the stored row by Id, copy a
 * fixed set of fields onto it through the private Update overload and then save. The list
 * overloads gather all their changes and call SaveChanges once at the end. GetUpdatable turns
 * every row into a UO built from its Id and last-change date.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;

namespace DataAccess.Managers {
	public static class IngredienteManager {

		public static void Add(Ingrediente ingrediente) {
			using Model model = new();
			model.Ingrediente.Add(ingrediente);
			model.SaveChanges();
		}

		public static void Add(IEnumerable<Ingrediente> ingredienti) {
			using Model model = new();
			model.Ingrediente.AddRange(ingredienti);
			model.SaveChanges();
		}

		/// <summary>
		/// An unknown Id is ignored and nothing is saved. SingleOrDefault throws if the Id matches
		/// more than one row.
		/// </summary>
		public static void Update(Ingrediente ingrediente) {
			using Model model = new();
			Ingrediente? old = model.Ingrediente.Where(o => o.Id == ingrediente.Id)
										 .SingleOrDefault();
			if (old != null) {
				Update(old, ingrediente);
				model.SaveChanges();
			}
		}

		public static void Update(IEnumerable<Ingrediente> ingredienti) {
			using Model model = new();

			foreach (Ingrediente ingrediente in ingredienti) {
				Ingrediente? old = model.Ingrediente.Where(o => o.Id == ingrediente.Id)
											 .SingleOrDefault();
				if (old != null) {
					Update(old, ingrediente);
				}
			}

			model.SaveChanges();
		}

		/// <summary>
		/// Only these six fields are copied. Id and any other column on the stored row keep their
		/// values.
		/// </summary>
		private static void Update(Ingrediente oldIngrediente, Ingrediente newIngrediente) {
			oldIngrediente.Attivo = newIngrediente.Attivo;
			oldIngrediente.VisibileACliente = newIngrediente.VisibileACliente;
			oldIngrediente.Costo = newIngrediente.Costo;
			oldIngrediente.UltimaModifica = newIngrediente.UltimaModifica;
			oldIngrediente.Descrizione = newIngrediente.Descrizione;
			oldIngrediente.Foto = newIngrediente.Foto;
		}

		public static void Remove(string Id) {
			using Model model = new();
			Ingrediente? ingrediente = model.Ingrediente.Where(o => o.Id == Id)
														.SingleOrDefault();
			if (ingrediente != null) {
				model.Ingrediente.Remove(ingrediente);
				model.SaveChanges();
			}
		}

		/// <summary>
		/// Ids that match no row are skipped. All the rows that are found are deleted by the single
		/// SaveChanges at the end.
		/// </summary>
		public static void Remove(IEnumerable<string> Ids) {
			using Model model = new();

			foreach (string Id in Ids) {
				Ingrediente? ingrediente = model.Ingrediente.Where(o => o.Id == Id)
															.SingleOrDefault();
				if (ingrediente != null) {
					model.Ingrediente.Remove(ingrediente);
				}
			}

			model.SaveChanges();
		}

		public static List<Ingrediente> GetAll(string Descrizione) {
			using Model model = new();
			// An empty filter returns every row. Descrizione must not be null, since Equals is
			// called on it.
			if (Descrizione.Equals(string.Empty)) {
				List<Ingrediente> ingredienti = new();
				ingredienti.AddRange(model.Ingrediente.OrderBy(o => o.Descrizione.ToLower()));
				return ingredienti;
			}

			// Both sides are lowercased, so the match ignores case: a filter of "Pomo" finds
			// "Pomodoro".
			return new List<Ingrediente>(model.Ingrediente.Where(o => o.Descrizione.ToLower().Contains(Descrizione.ToLower()))
													   .OrderBy(o => o.Descrizione.ToLower()));
		}

		public static Ingrediente? Get(string Id) {
			using Model model = new();
			return model.Ingrediente.Where(o => o.Id == Id)
									.SingleOrDefault();
		}

		public static List<Ingrediente>? GetAllAttive() {
			using Model model = new();
			List<Ingrediente> ingredienti = new();
			// A row counts as active when Attivo is above zero.
			ingredienti.AddRange(model.Ingrediente.Where(o => o.Attivo > 0)
												  .OrderBy(o => o.Descrizione.ToLower()));
			return ingredienti;
		}

		public static List<UO> GetUpdatable() {
			using Model model = new();
			List<UO> uos = new();
			List<Ingrediente> ingredienti = new();
			ingredienti.AddRange(model.Ingrediente);
			foreach (Ingrediente ingrediente in ingredienti) {
				// Guid.Parse throws a FormatException if any stored Id is not GUID text, and then
				// no list is returned.
				uos.Add(new UO(Guid.Parse(ingrediente.Id), ingrediente.UltimaModifica.GetDate()));
			}

			return uos;
		}

	}
}
