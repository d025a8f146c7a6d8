/*
 * Asks what to send, giving an Installstate Guid, whether advanced metrics are allowed, and a list
 * of AmqDefinitionInfo entries.
 */
namespace PrineMex.Domain.Privacy
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class WhatToSendRequest
    {
        public Guid Installstate { get; set; }

        public bool AllowsAdvancedMetrics { get; set; }

        public List<AmqDefinitionInfo> AmqDefinitions { get; set; }
    }
}
