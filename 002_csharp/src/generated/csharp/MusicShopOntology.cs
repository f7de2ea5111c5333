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

        private static jade.content.onto.Ontology theInstance = new Music.MusicShopOntology();
    }
}
