/*
 * Computes a tire's outer diameter in millimetres from the width in millimetres, the profile as a
 * percentage of width and the rim in inches: rim * 25.4 + 2 * width * profile / 100. For 295/80
 * R22.5 this gives 571.5 + 2 * 236 = 1043.5 mm. Set all three values first, because unset ones are
 * 0.
 */
using System;

namespace EOL_Win
{
    class calcTire
    {
        private double width;

        private double profile;

        private double rim;

        public calcTire()
        {}

        public void setWidth(double width)
        {
            this.width = width;
        }

        public double getWidth()
        {
            return this.width;
        }

        public void setProfile(double profile)
        {
            this.profile = profile;
        }

        public double getProfile()
        {
            return this.profile;
        }

        public void setRim(double rim)
        {
            this.rim = rim;
        }

        public double getRim()
        {
            return this.rim;
        }

        public double calcDiameter()
        {
            return POLtoMM(this.rim) + (calcTireHeight(this.width, this.profile) * 2);
        }

        // Convert functions
        double POLtoMM(double pol)
        {
            //MM = polegada * 25.4
            return pol * 25.4;
        }

        double calcTireHeight(double width, double profile)
        {
            return width * (profile / 100);
        }
    }
}
