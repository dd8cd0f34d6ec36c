/*
 * Contract that runs the given Action on a thread the implementation chooses.
 */
using System;

namespace FenroRa
{
    public interface ISHThread
    {
        void run(Action a);
    }
}
