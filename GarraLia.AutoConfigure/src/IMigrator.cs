/*
 * Declares the migrator kinds and an interface whose implementers take string arguments and build
 * a Configuration.
 */
using System;
using GarraLia.ServiceCommon.Business;

namespace GarraLia.AutoConfigure
{
    enum MigratorType
    {
        Unknown,
        Banckup,
        SageSpain

    }
    interface IMigrator
    {




        void Initialize(String[] args);

        Configuration CreateConfiguration();


    }
}
