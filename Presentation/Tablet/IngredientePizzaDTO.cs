using DataAccessRemote.Objects;

namespace Presentation.Tablet
{
	/// <summary>
	/// Rappresentazione per la vista dell'oggetto IngredientePizza.
	/// </summary>
	public class IngredientePizzaDTO
	{
		#region #.VARIABLES

		/// <summary>
		/// Copia dell'oggetto IngredientePizza.
		/// </summary>
		private IngredientePizza _ingrediente;

		#endregion #.VARIABLES

		#region #.PROPERTIES

		/// <summary>
		/// Ottiene o imposta il valore dell’oggetto Ingrediente.
		/// </summary>
		public IngredientePizza Ingrediente
		{
			get => _ingrediente;
			// The setter stores a field-by-field copy, so ticking rows never alters the object
			// passed in. A null value fails here.
			set => _ingrediente = new IngredientePizza
			{
				A = value.A,
				C = value.C,
				I = value.I,
				UM = value.UM,
				D = value.D,
				F = value.F,
				IdU = value.IdU
			};
		}

		/// <summary>
		/// Ottiene o imposta il valore dello stato di seleziona.
		/// </summary>
		public bool Selezionato { get; set; }

		#endregion #.PROPERTIES
	}
}
