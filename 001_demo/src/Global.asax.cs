using System;
using System.Web;
using Water.Architecture2.EntityXML;

namespace demo
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// Registers the entity mappings once, before the first page asks for an entity.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            new EntityXMLParser().Parse(Server.MapPath("~/App_Data/Entity.xml"));
        }
    }
}
