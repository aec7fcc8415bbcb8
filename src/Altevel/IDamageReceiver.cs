namespace Altevel
{
    /// <summary>
    /// Anything that takes damage. Listeners of DamageReceived get the final amount.
    /// </summary>
    public interface IDamageReceiver
    {
        event TypedEventHandler<IDamageReceiver, IDamageDealer, float> DamageReceived;

        void ReceiveDamage(IDamageDealer dealer, ref float amount);
    }
}
