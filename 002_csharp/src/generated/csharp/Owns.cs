/*
 * Holds the Owns predicate's owner agent identifier and item, the two slots the ontology declares;
 * the agents fill message content from it and read it back after extraction.
 */
using System;

using jade.core;
using jade.content;
using jade.util.leap;

namespace Music
{
    public class Owns : jade.content.Predicate, jade.content.ContentElement, jade.util.leap.Serializable, java.io.Serializable
    {
        private jade.core.AID owner;

        private Item item;

        public jade.core.AID getOwner()
        {
            return this.owner;
        }

        public void setOwner(jade.core.AID owner)
        {
            this.owner = owner;
        }

        public Item getItem()
        {
            return this.item;
        }

        public void setItem(Item item)
        {
            this.item = item;
        }
    }
}
