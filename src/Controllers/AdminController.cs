/*
 * Manages products for admins and is reachable only once the forms authentication cookie is set.
 * An upload saves the image under ~/images and passes a new product row to the injected
 * repository. Updates and deletes also go through the repository, while listing and lookup read
 * the entity context directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MvcApplication3.Models;
using System.IO;

namespace MvcApplication3.Controllers
{
    [Authorize]
    public class AdminController : Controller
    {
        public AdminController(IAccountRepository repository)
        {
            this.repository = repository;
        }
        //
        // GET: /Admin/
        private IAccountRepository repository;
        Database1Entities3 dx = new Database1Entities3();

        public ActionResult Index()
        {
            return View();
        }
        public ViewResult Upload()
        {
           
            return View();

        }
        
        public ActionResult FileUpload(HttpPostedFileBase file)
        {
            // The extension check ignores case through ToLower, and a missing file or any other
            // extension skips saving and just redirects.
            if (file != null && new[] { ".jpg", ".jpeg", ".png", ".gif" }.Contains(Path.GetExtension(file.FileName).ToLower()))
            {

                // GetFileName drops any client path, so only the bare name is stored in Imageurl
                // and joined to ~/images.
                string filename = Path.GetFileName(file.FileName);
                string furl = Server.MapPath("~/images/" + filename);
                ImageTable img = new ImageTable();
                img.Title = Request["t1"];
                // A missing or non-numeric p1 makes float.Parse throw before anything is saved.
                img.Price = float.Parse(Request["p1"]);
                img.Discription = Request["d1"];
                img.Catagory = Request["op"];
                img.Imageurl = filename;



                file.SaveAs(furl);
                repository.FileSave(img);
            }



            return RedirectToAction("Index", "Admin");

        }
        public ViewResult ProductList()
        {

            return View(dx.ImageTables.ToList());
        }
        public ViewResult ProductList1()
        {

            return View(dx.ImageTables.ToList());

        }
        public ViewResult ShowAll()
        {

            return View(dx.ImageTables.ToList());

        }
        public ViewResult UpdateProduct(int id)
        {


            // First throws when no product has this id.
            var im = dx.ImageTables.First(x => x.Id == id);
            return View(im);




        }
        public ActionResult Save_Update(int id)
        {
            // Only the title, price and description are filled before the object goes to UpdatePro
            // with the id.
            ImageTable img = new ImageTable();
            img.Title = Request["t1"];
            img.Price = float.Parse(Request["p1"]);
            img.Discription = Request["d1"];

            repository.UpdatePro(id, img);
            return RedirectToAction("ProductList");
        }
        public ActionResult Delete(int id)
        {



            repository.Remove(id);
            return RedirectToAction("ProductList1");
        }

    }
}
