/*
 * A plain bean for a CD: a name and a list of tracks, each stored and returned exactly as set,
 * with no checks, alongside whatever Item holds.
 */
using Music;

namespace Music
{
    public class Cd : Item
    {
        private System.String name;

        private jade.util.leap.List tracks;

        public System.String getName()
        {
            return this.name;
        }

        public void setName(System.String name)
        {
            this.name = name;
        }

        public jade.util.leap.List getTracks()
        {
            return this.tracks;
        }

        public void setTracks(jade.util.leap.List tracks)
        {
            this.tracks = tracks;
        }
    }
}
