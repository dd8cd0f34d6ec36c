/*
 * Holds a probability (trueWeight) and its natural log (calculateWeight), which serves as the path
 * cost. Until setValue runs, a weight is a placeholder. Its first read resolves it from
 * nextWeight1, else from nextWeight2, else to 1e-100, and keeps that value while dropping the
 * links.
 */
using System;
using static System.Math;
namespace BraraNo2Gram
{
    public class Weight
    {
        /// <summary>
        /// infinitesimal is a const, so it is available here even though it is declared after this
        /// static field.
        /// </summary>
        static double Cinfinitesimal = CalculateWeight(infinitesimal);

        const double infinitesimal = 1e-100;

        public double trueWeight;

        public double calculateWeight;

        public Weight nextWeight1;

        public Weight nextWeight2;

        bool isSet = false;

        public double TrueWeight
        {
            get{
                if (!isSet)
                {
                    // Resolution recurses through the fallback chain; after setValue, the
                    // recursive call returns the stored trueWeight.
                    if (nextWeight1 != null)
                    {
                        setValue(nextWeight1.TrueWeight);
                        return TrueWeight;
                    }
                    if (nextWeight2 != null)
                    {
                        setValue(nextWeight2.TrueWeight);
                        return TrueWeight;
                    }
                    setValue(infinitesimal);
                    return TrueWeight;

                }
                return trueWeight;
                
            }
            

        }
        // 清空
        internal Weight clear()
        {
            // The links and the set flag are reset but the old numbers are kept; a cleared weight
            // with no links reads as 1e-100.
            isSet = false;

            nextWeight1 = null;
            nextWeight2 = null;

            return this;
        }

        public Weight()
        {
            
        }
        public virtual double value()
        {

            if (!isSet)
            {
                if (nextWeight1 != null)
                {
                    setValue(nextWeight1.TrueWeight);
                    return calculateWeight;
                }
                if (nextWeight2 != null)
                {
                    setValue(nextWeight2.TrueWeight);
                    return calculateWeight;
                }
                setValue(infinitesimal);
                // Returns the cached log of 1e-100, about -230.3, which is the same number
                // setValue has just stored.
                return Cinfinitesimal;
            }
            return calculateWeight;
        }

        public Weight setValue(double weight)
        {
            isSet = true;
            nextWeight1 = null;
            nextWeight2 = null;
            trueWeight = weight;
            // Example: 0.01 gives about -4.605, and 1 gives 0.
            calculateWeight = CalculateWeight(weight);
            return this;
        }

        protected static double CalculateWeight(double weight)
        {
            return Log(weight);
          
        }
    }
}
