/*
 * Configures the app at start by registering Web API, global MVC filters and a default
 * {controller}/{action}/{id} route that falls back to Home/Index with an optional id, and calls
 * NinjectWebCommon.Stop at application end.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using MvcApplication3.App_Start;

namespace MvcApplication3
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            WebApiConfig.Register(GlobalConfiguration.Configuration);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_End()
        {
            NinjectWebCommon.Stop();
        }
    }
}
