/*
 * Declares the Entity Framework context with its three tables: product images, registered users
 * and admins. By EF convention, each class's Id property is its primary key.
 */
using System.Data.Entity;

namespace MvcApplication3.Models
{
    public class Database1Entities3 : DbContext
    {
        static Database1Entities3()
        {
            // A null initializer turns off database initialization, so EF never creates or checks
            // the schema and the tables must already exist.
            Database.SetInitializer<Database1Entities3>(null);
        }

        public DbSet<ImageTable> ImageTables { get; set; }
        public DbSet<Register> Registers { get; set; }
        public DbSet<Admin> Admins { get; set; }
    }

    public class ImageTable
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public float Price { get; set; }
        public string Discription { get; set; }
        public string Catagory { get; set; }
        public string Imageurl { get; set; }
    }

    public class Register
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }

    public class Admin
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
    }
}
