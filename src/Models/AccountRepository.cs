/*
 * Runs all account and product data access through one Entity Framework context: it saves
 * sign-ups, checks name-and-password pairs against the Registers or Admins table, and adds, edits
 * or deletes ImageTable rows. Each write commits at once with SaveChanges.
 */
using System.Linq;

namespace MvcApplication3.Models
{
    public interface IAccountRepository
    {
        void save(Register r);
        bool check(Register r);
        bool AdminCheck(Admin a);
        void FileSave(ImageTable img);
        void UpdatePro(int id, ImageTable img);
        void Remove(int id);
    }

    public class AccountRepository : IAccountRepository
    {
        private Database1Entities3 db = new Database1Entities3();

        public void save(Register r)
        {
            db.Registers.Add(r);
            db.SaveChanges();
        }

        public bool check(Register r)
        {
            // Gives true if any row matches both name and password; a null Name or Password on the
            // argument only matches rows whose value is also null.
            return db.Registers.FirstOrDefault(x => x.Name == r.Name && x.Password == r.Password) != null;
        }

        public bool AdminCheck(Admin a)
        {
            return db.Admins.FirstOrDefault(x => x.Name == a.Name && x.Password == a.Password) != null;
        }

        public void FileSave(ImageTable img)
        {
            db.ImageTables.Add(img);
            db.SaveChanges();
        }

        public void UpdatePro(int id, ImageTable img)
        {
            // For an unknown id Find gives null, so the next line throws. Only title, price and
            // description are copied; category and image URL keep their stored values.
            ImageTable stored = db.ImageTables.Find(id);
            stored.Title = img.Title;
            stored.Price = img.Price;
            stored.Discription = img.Discription;
            db.SaveChanges();
        }

        public void Remove(int id)
        {
            // For an unknown id Find gives null, and DbSet.Remove rejects a null entity with an
            // exception.
            db.ImageTables.Remove(db.ImageTables.Find(id));
            db.SaveChanges();
        }
    }
}
