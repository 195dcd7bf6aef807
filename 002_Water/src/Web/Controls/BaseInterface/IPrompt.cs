namespace Water.Web.Controls.BaseInterface
{
    /// <summary>
    /// leading text interface
    /// </summary>
    interface   IPrompt
    {
        //cue text
        string   Prompt { get; set; }

        //add cells (cross)
        int  ColSpan { get; set; }

        //add cells (vertical)
        int  RowSpan { get; set; }        
    }
}
