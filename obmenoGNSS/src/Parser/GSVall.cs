/*
 * Keeps one static satellite list merged from successive GSV sentences of all constellations.
 * Message 1 of a cycle replaces only the satellites of its own type, and these methods keep
 * NrSatInView equal to the list length rather than any sentence header value.
 */
using System.Collections.Generic;

namespace obmeno.GNSS.Parser
{
    public static class GSVall
    {
        public static void AddList(eSatelliteTyp typ, GSV_Data newData)
        {
            if (newData.MessageNumber == 1)
            {
                Clear(typ);
            }
            fullGsv.SatList.AddRange(newData.SatList);
            // For example, three GPS messages of 4 satellites each give 12 GPS entries, and the
            // next message 1 removes those 12 first.
            fullGsv.NrSatInView += newData.SatList.Count;
        }

        public static void Clear(eSatelliteTyp typ)
        {
            int eraseCount =fullGsv.SatList.RemoveAll(o => o.SatelliteType == typ);
            fullGsv.NrSatInView -= eraseCount;
        }

        public static void ClearAll()
        {
            fullGsv = new GSV_DataFull()
            {
                NrSatInView = 0,
                SatList = new List<SatInfo>()
            };
        }

        public static GSV_DataFull fullGsv = new GSV_DataFull()
        {
            NrSatInView = 0,
            SatList = new List<SatInfo>()
        };
    }
}
