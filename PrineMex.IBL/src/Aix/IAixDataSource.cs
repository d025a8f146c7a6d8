/*
 * Declares one parameterless call returning a list of AixVitalProductData.
 */
using System.Collections.Generic;
using PrineMex.Domain.Aix;

namespace PrineMex.IBL.Aix
{
    public interface IAixDataSource
    {
        List<AixVitalProductData> GetVitalProductData();
    }
}
