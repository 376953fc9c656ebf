namespace CStitchShell.entities.Controllers
{
    partial class SetControllerInputs
    {
    }
}
