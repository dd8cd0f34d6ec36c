/*
 * Contract for cursor offset moves, opening a number keyboard, and starting or stopping timed
 * actions.
 */
using System;

namespace FenroRa
{
    public interface IOperation
    {
        void adjustTextPosition(int offset);
        void openNumberKeyBoard(Action a);
        void beginAuto(Action a, long start, long dultime);
        void stopAuto();
    }
}
