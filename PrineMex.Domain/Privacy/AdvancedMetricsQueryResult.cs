/*
 * The outcome of running the AmqDefinition whose id is AmqDefinitionId. Result holds an untyped
 * value, and ErrorMessage holds the error text.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Privacy
{
    [ComVisible(false)]
    public class AdvancedMetricsQueryResult
    {
        public Guid AmqDefinitionId { get; set; }
        public object Result { get; set; }
        public string ErrorMessage { get; set; }
    }
}
