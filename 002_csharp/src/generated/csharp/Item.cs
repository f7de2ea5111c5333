/*
 * Holds one java.lang.Float price, unset until assigned; it backs the Item schema's price slot,
 * which Cd inherits.
 */
using Music;

namespace Music
{
    public class Item
    {
        private java.lang.Float price;

        public java.lang.Float getPrice()
        {
            return this.price;
        }

        public void setPrice(java.lang.Float price)
        {
            this.price = price;
        }
    }
}
