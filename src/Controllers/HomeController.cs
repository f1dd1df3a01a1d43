/*
 * Runs the storefront: category listings, product detail, lookups used by client scripts, and a
 * cart held in session. Index creates an empty cart list in Session under val, and Cart, remove
 * and ShowCart read or replace that list. A visitor who never reached Index is sent to login when
 * adding an item and sees the Index view instead of the cart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcApplication3.Models;

namespace MvcApplication3.Controllers
{
    public class HomeController : Controller
    {
        Database1Entities3 dx = new Database1Entities3();
        public ActionResult Index()
        {
            // The cart is created only once per session, so later visits keep the existing one.
            if (Session["val"] == null)
            {
                List<ImageTable> cart = new List<ImageTable>();
                Session["val"] = cart;

            }

            return View();
        }
        public ActionResult remove(int id)
        {
            if (Session["val"] != null)
            {

               
                List<ImageTable> cart = (List<ImageTable>)Session["val"];
                List<ImageTable> kept = new List<ImageTable>();
                
	            int count=0;
                // Only the first item with this id is dropped; for cart ids 3, 5, 3 and id 3, the
                // kept list is 5, 3.
                foreach (var item in cart)
                {
                    if (item.Id != id || count>0)
                    {
                        kept.Add(item);
                    }
                    else
                    {
                        count++;
                    }
                }
                // The filtered copy replaces the session cart.
                Session["val"]= kept ;
                return RedirectToAction("ShowCart", "Home");

            }
            else
                return RedirectToAction("ShowCart", "Home");
        }
        public ViewResult Thanku()
        {
            return View();
        }
        public ViewResult Detail(int id)
        {

            // First throws when the id is unknown.
            return View(dx.ImageTables.First(x => x.Id == id));
        }
        public ActionResult RegisterOrder()
        {
            return RedirectToAction("Thanku", "Home");
        }
        public ViewResult Men()
        {


            // The filtered query goes to the view unexecuted and runs when the view enumerates it.
            var im = dx.ImageTables.Where(x => x.Catagory == "Men");




            return View(im);
        }
        public ViewResult Women()
        {


            var im = dx.ImageTables.Where(x => x.Catagory == "Women");




            return View(im);
        }
        public ViewResult Kids()
        {


            var im = dx.ImageTables.Where(x => x.Catagory == "Kids");




            return View(im);
        }
        public ActionResult check()
        {
            string Email = Request["Email"];
            try
            {
                // First throws when no registration has this email, and the catch maps that to
                // false, so true means the email is already registered.
                dx.Registers.First(x => x.Email.Equals(Email));
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }

        }
        public ViewResult Watches()
        {


            var im = dx.ImageTables.Where(x => x.Catagory == "Watches");




            return View(im);
        }

        public ViewResult Glassis()
        {


            var im = dx.ImageTables.Where(x => x.Catagory == "Glasses");




            return View(im);
        }
        public ViewResult Bags()
        {


            var im = dx.ImageTables.Where(x => x.Catagory == "Bags");




            return View(im);
        }


        public JsonResult search()
        {
            string cat = Request["i"];

            // Reports only whether any product exists in the category given by i.
            var im = dx.ImageTables.FirstOrDefault(x => x.Catagory == cat);

            if (im != null)
                return Json(true, JsonRequestBehavior.AllowGet);
            else
                return Json(false, JsonRequestBehavior.AllowGet);


        }
        public ActionResult Load2()
        {
            string cat = Request["regid"];

            // Unlike search, First throws when the category in regid has no products.
            var im = dx.ImageTables.First(x => x.Catagory == cat);

            return View(im);
        }
        public ActionResult Cart(int id)
        {
            if (Session["val"] != null)
            {
                List<ImageTable> cart = (List<ImageTable>)Session["val"];
                // Find looks up by primary key, and the result is appended to the same list object
                // held in session, so no reassignment is needed.
                ImageTable im = dx.ImageTables.Find(id);



                cart.Add(im);
                return RedirectToAction("Index", "Home");
            }
            else
                return RedirectToAction("Login", "Account");


        }
        public ViewResult ShowCart()
        {
            if (Session["val"] != null)
            {
                List<ImageTable> cart = (List<ImageTable>)Session["val"];

                return View(cart);
            }
            else
                return View("Index");
        }
        public ViewResult AdminPannel()
        {

            return View();
        }
    }
}
