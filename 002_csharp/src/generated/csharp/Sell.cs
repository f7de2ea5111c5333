/*
 * Holds the Sell agent action's buyer identifier and item, matching the two slots of the
 * ontology's action schema, exposed as getter and setter pairs the content manager can fill and
 * read.
 */
using System;

using jade.core;
using jade.content;
using jade.util.leap;

namespace Music
{
    public class Sell : jade.content.AgentAction, jade.content.ContentElement, jade.content.Concept, jade.content.Term, jade.util.leap.Serializable, java.io.Serializable
    {
        private jade.core.AID buyer;

        private Item item;

        public jade.core.AID getBuyer()
        {
            return this.buyer;
        }

        public void setBuyer(jade.core.AID buyer)
        {
            this.buyer = buyer;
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
