/*
 * Serves two static pages, and each action renders its view by convention with no model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace MvcApplication3.Controllers
{
    public class AboutController : Controller
    {
        //
        // GET: /About/

        public ActionResult Index()
        {
            return View();
        }
        public ViewResult AboutUs()
        {
            return View();
        }

    }
}
