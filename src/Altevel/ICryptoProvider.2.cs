namespace Altevel
{
    /// <summary>Encrypts and decrypts text with a password; one implementation per platform.</summary>
    public interface ICryptoProvider
    {
        string Encrypt(string message, string password);

        string Decrypt(string message, string password);
    }
}
