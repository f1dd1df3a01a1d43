/*
 * Handles shopper signup and login, admin login and two product lookups. User credentials go
 * through the injected repository. A successful user login keeps the name in session, while a
 * successful admin login issues a forms authentication cookie that the Authorize attribute on the
 * admin controller then accepts. Product lookups read the entity context directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using MvcApplication3.Models;

namespace MvcApplication3.Controllers
{
    public class AccountController : Controller
    {
        /// <summary>
        /// The repository arrives through constructor injection and is bound to AccountRepository
        /// at startup.
        /// </summary>
        public AccountController(IAccountRepository repository)
        {
            this.repository = repository;

        }
        //
        // GET: /Account/
        private IAccountRepository repository;
        private Database1Entities3 cx = new Database1Entities3();
        public ActionResult Index()
        {
            return View();
        }
        public ViewResult Signup()
        {
            return View();
        }

        public JsonResult Search()
        {
            string title = Request["title"];

            List<ImageTable> im = cx.ImageTables.Where(s => s.Title.Equals(title)).ToList();

            // Returns the first product with that exact title, or the literal false when none
            // matches, so callers check for false before reading fields.
            if (im.Count() != 0)
                return Json(im.First(), JsonRequestBehavior.AllowGet);
            else
                return Json(false, JsonRequestBehavior.AllowGet);
        }

        public ViewResult Detail2()
        {

            // Echoes the request values to the view unchanged, with no lookup.
            ViewBag.title = Request["title"];
            ViewBag.des = Request["des"];
            ViewBag.price = Request["price"];
            ViewBag.image = Request["img"];

            return View();
        }
        public ViewResult Login()
        {
            return View();
        }

        public ActionResult Add_User(Register r)
        {
            if (ModelState.IsValid)
            {
                repository.save(r);
                return RedirectToAction("Index", "Home");
            }
            else
                return RedirectToAction("Signup", "Account");
        }
        public ActionResult Check_User(Register r)
        {

            // On success the name is kept in session under Name, and a failure goes to the user
            // failure page.
            if (repository.check(r))
            {
                Session["Name"] = r.Name;
                return RedirectToAction("Index", "Home");
            }
            else
                return RedirectToAction("UserLogin_Fail");

        }
        public ViewResult Admin_Login()
        {
            return View();
        }

        public ActionResult Admin_varify(Admin a)
        {
            if (repository.AdminCheck(a))
            {
                FormsAuthentication.SetAuthCookie(a.Name, false);
                return RedirectToAction("Index", "Admin");
            }
            else
                return RedirectToAction("AdminLogin_Fail");
        }
        public ViewResult AdminLogin_Fail()
        {
            return View();
        }
        public ViewResult UserLogin_Fail()
        {
            return View();
        }

    }
}
