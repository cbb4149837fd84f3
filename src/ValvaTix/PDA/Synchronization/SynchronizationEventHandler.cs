namespace ValvaTix.PDA.Synchronization
{
    //Delegado para atender la recepción de información
    public delegate void SynchronizationEventHandler(object sender, SynchronizationEvent e);

    //Estados por los que pasa el gestor de sincornización
    public enum SynchronizationProtocolStates
    {
        /// <summary>
        /// States of the synchronisation manager. Nothing shown here enforces an order between
        /// them.
        /// </summary>
        Unknown, Connected, DisConnected, ServingOperation, EndingOperation,
        WaitingConnection, WaitingDisConnection, WaitingOperation
    }
}
