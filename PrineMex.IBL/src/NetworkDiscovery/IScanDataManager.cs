/*
 * Processes a received data byte array, given its original size and installation type.
 */
using Ralvorix.FluentResults;

namespace PrineMex.IBL.NetworkDiscovery;

public interface IScanDataManager
{
    Result ProcessData(byte[] data, long originalSize, string installationType);
}
