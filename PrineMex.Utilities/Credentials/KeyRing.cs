using System.Collections;

namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// The credentials to try for one target, in the order they were added.
    /// </summary>
    public class KeyRing : IEnumerable<ICredential>
    {
        private readonly List<ICredential> _credentials = new List<ICredential>();

        public int Count => _credentials.Count;

        public void Add(ICredential credential)
        {
            if (credential != null)
                _credentials.Add(credential);
        }

        public void Add(IEnumerable<ICredential> credentials)
        {
            if (credentials == null)
                return;

            foreach (var credential in credentials)
                Add(credential);
        }

        public void AddAll(KeyRing keyRing)
        {
            Add(keyRing);
        }

        /// <summary>
        /// Drops the LAPS credentials (the per-asset passwords read from a LAPS server) once the work they were fetched for is done.
        /// </summary>
        public void DisposeLapsCredentials()
        {
            _credentials.RemoveAll(c => !string.IsNullOrEmpty(c.LapsServer));
        }

        public void ClearAll()
        {
            _credentials.Clear();
        }

        /// <summary>
        /// The credentials of the given type, in ring order.
        /// </summary>
        public List<ICredential> Get(CredentialType type)
        {
            return _credentials.Where(c => c.Type == type).ToList();
        }

        /// <summary>
        /// The credentials of the family, in ring order: Windows and Active Directory both use
        /// Windows (domain) credentials.
        /// </summary>
        public List<ICredential> Get(CredentialFamily family)
        {
            return family switch
            {
                CredentialFamily.Windows or CredentialFamily.ActiveDirectory => Get(CredentialType.Windows),
                _ => new List<ICredential>()
            };
        }

        /// <summary>
        /// Moves the credential with the given id to the front, so it is tried first (it worked
        /// last time for this family).
        /// </summary>
        public void GivePriority(CredentialFamily family, int credentialId)
        {
            var index = _credentials.FindIndex(c => c.Id == credentialId);
            if (index <= 0)
                return;

            var credential = _credentials[index];
            _credentials.RemoveAt(index);
            _credentials.Insert(0, credential);
        }

        public IEnumerator<ICredential> GetEnumerator()
        {
            return _credentials.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
