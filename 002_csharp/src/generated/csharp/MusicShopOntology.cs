/*
 * Defines the single shared ontology that both agents register, binding each schema to a class. It
 * declares Item with a price slot, Cd extending Item with name and tracks, Track with name and
 * author, the Owns predicate and the Sell agent action. Slot names are the property names matched
 * against the get and set pairs of the bound classes when message content is filled or extracted.
 */
using Music;

namespace Music
{
    public class MusicShopOntology : jade.content.onto.Ontology
    {
        public static jade.content.onto.Ontology getInstance()
        {
            return Music.MusicShopOntology.theInstance;
        }

        public static System.String ONTOLOGY_NAME = "Music-shop-ontologies";

        public static System.String ITEM = "Item";

        public static System.String ITEM_PRICE = "price";

        public static System.String CD = "Cd";

        public static System.String TRACK = "Track";

        public static System.String TRACK_NAME = "name";

        public static System.String TRACK_AUTHOR = "author";

        public static System.String CD_NAME = "name";

        public static System.String CD_TRACKS = "tracks";

        public static System.String OWNS = "Owns";

        public static System.String OWNS_OWNER = "owner";

        public static System.String OWNS_ITEM = "item";

        public static System.String SELL = "Sell";

        public static System.String SELL_BUYER = "buyer";

        public static System.String SELL_ITEM = "item";

        /// <summary>
        /// Static initializers run in textual order, so the name constants above are already set
        /// when this constructor runs; placed above them, it would pass null names to the schemas.
        /// </summary>
        private static jade.content.onto.Ontology theInstance = new Music.MusicShopOntology();

        private MusicShopOntology() : base(ONTOLOGY_NAME)
        {
            jade.content.onto.ConceptSchema item = new jade.content.onto.ConceptSchema(ITEM);
            item.add(ITEM_PRICE);
            this.add(item, typeof(Music.Item));

            jade.content.onto.ConceptSchema cd = new jade.content.onto.ConceptSchema(CD);
            // Cd inherits the price slot this way, which lets the seller's price reach the buyer.
            cd.addSuperSchema(item);
            cd.add(CD_NAME);
            cd.add(CD_TRACKS);
            this.add(cd, typeof(Music.Cd));

            jade.content.onto.ConceptSchema track = new jade.content.onto.ConceptSchema(TRACK);
            track.add(TRACK_NAME);
            track.add(TRACK_AUTHOR);
            this.add(track, typeof(Music.Track));

            jade.content.onto.PredicateSchema owns = new jade.content.onto.PredicateSchema(OWNS);
            owns.add(OWNS_OWNER);
            owns.add(OWNS_ITEM);
            this.add(owns, typeof(Music.Owns));

            jade.content.onto.AgentActionSchema sell = new jade.content.onto.AgentActionSchema(SELL);
            sell.add(SELL_BUYER);
            sell.add(SELL_ITEM);
            this.add(sell, typeof(Music.Sell));
        }
    }
}
