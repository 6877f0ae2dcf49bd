/*
 * An empty serializable type that every discarded serialized type name binds to.
 */
using System;

namespace Qualero.LineGene.Models.Serialization
{
    [Serializable]
    internal class DiscardModel
    {
    }
}
