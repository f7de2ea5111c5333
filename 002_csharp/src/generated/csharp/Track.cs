/*
 * Holds one track's name and author as plain strings; the seller places Track instances in a
 * jade.util.leap.List that fills a Cd's tracks slot.
 */
using System;

using jade.util.leap;

namespace Music
{
    public class Track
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
