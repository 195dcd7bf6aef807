/*
 * Declares the header and footer prompt text a data control field exposes.
 */
namespace Water.Web.Controls.BaseInterface
{
    interface IDataControlFieldPrompt
    {
        string FooterPrompt { get; set; }

        string HeaderPrompt { get; set; }
    }
}
