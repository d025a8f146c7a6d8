/*
 * Run returns a list of string and Exception pairs.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.IBL
{
    public interface IFirstRunManager
    {
        List<Tuple<string, Exception>> Run();
    }
}
