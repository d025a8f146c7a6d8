/*
 * Answers with separate flags for sending basic and advanced metrics, plus a list of AmqDefinition
 * entries.
 */
namespace PrineMex.Domain.Privacy
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class WhatToSendResponse
    {
        public bool SendBasicMetrics { get; set; }

        public bool SendAdvancedMetrics { get; set; }

        public List<AmqDefinition> AmqDefinitions { get; set; }
    }
}
