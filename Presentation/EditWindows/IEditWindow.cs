/*
 * Three-member contract; ValidaCampi returns bool and can set errorMessage by reference.
 */
namespace Presentation.EditWindows
{
    internal interface IEditWindow
    {
        void PopolaForm();
        bool ValidaCampi(ref string errorMessage);
        void GetFromForm();
    }
}
