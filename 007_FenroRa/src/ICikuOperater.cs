/*
 * Contract to import text lines through an ITranformable, reporting double values to a callback,
 * and to clear words.
 */
using System;

namespace FenroRa
{
    public interface ICikuOperater
    {
        void importToCiku(ITranformable tranform,string[] lines,Action<double> action);
        void clearCi();
    }
}
