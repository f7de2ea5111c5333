/*
 * Holds a name and an author string alongside the price inherited from Item, read and written only
 * through plain getter and setter pairs.
 */
using Music;

namespace Music
{
    public class Book : Item
    {
        private System.String name;

        private System.String author;

        public System.String getName()
        {
            return this.name;
        }

        public void setName(System.String name)
        {
            this.name = name;
        }

        public System.String getAuthor()
        {
            return this.author;
        }

        public void setAuthor(System.String author)
        {
            this.author = author;
        }
    }
}
