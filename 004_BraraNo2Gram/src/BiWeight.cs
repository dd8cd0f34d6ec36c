/*
 * Combines two unigram weights and a pair weight into one bigram cost, computed once on the first
 * value() call.
 */
using System;

namespace BraraNo2Gram
{
    public class BiWeight : Weight
    {
        Weight delta;
        bool isDone = false;
        public BiWeight(Weight w1,Weight w2, Weight delta)
        {
            nextWeight1 = w1;
            nextWeight2 = w2;
            this.delta = delta;
        }
        public override double value()
        {
            if (!isDone)
            {
                isDone = true;

                // Example: unigrams 0.1 and 0.2 with delta 0.5 give 0.02 × (e + 0.5) ≈ 0.064, and
                // its log is cached.
                trueWeight = nextWeight1.TrueWeight * nextWeight2.TrueWeight * (Math.E + delta.TrueWeight);
                calculateWeight = CalculateWeight(trueWeight);
            }
            return calculateWeight;
        }
    }
}
