using System;

namespace SyroNor.Utility.NetworkTools
{
    /// <summary>
    /// Holds a validated pair: the constructor throws ArgumentException unless start is a non-end
    /// marker and end is an end marker.
    /// </summary>
    class MarkerPair
    {
        private readonly Marker startMarker;
        private readonly Marker endMarker;

        internal MarkerPair(Marker start, Marker end)
        {
            // Both checks run before either field is assigned.
            if (start.IsEnd)
            {
                throw new ArgumentException(StringTable.Get(17216), StringTable.Get(17259));
            }

            if (!end.IsEnd)
            {
                throw new ArgumentException(StringTable.Get(17290), StringTable.Get(17335));
            }

            startMarker = start;
            endMarker = end;
        }

        internal Marker Start
        {
            get
            {
                return startMarker;
            }
        }

        internal Marker End
        {
            get
            {
                return endMarker;
            }
        }
    }
}
