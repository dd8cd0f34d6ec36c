/*
 * Keeps four layout rates in one array, in the order x, y, width, height, each read through its
 * own property. They start as 0, 0, 1, 1, and set replaces all four at once.
 */
namespace FenroRa
{
    public class SHParament
    {
        double[] rates = new double[]{0,0,1,1};
        
        public double XRate
        {
            get
            {
                return this.rates[0];
            }
        }

        public double YRate
        {
            get
            {
                return this.rates[1];
            }
        }

        public double WidthRate
        {
            get
            {
                return this.rates[2];
            }
        }

        public double HeightRate
        {
            get
            {
                return this.rates[3];
            }
        }

        public void set(double xRate,double yRate,double wRate,double hRate)
        {
            this.rates[0] = xRate;
            this.rates[1] = yRate;
            this.rates[2] = wRate;
            this.rates[3] = hRate;
        }
    }
}
