/*
 * Holds a Guid id and a string payload, both freely settable.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    public sealed class TransportableArtefact
    {
        public Guid Id { get; set; }

        public string Data { get; set; }
    }
}
