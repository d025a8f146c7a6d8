/// <summary>
/// Mutable struct pairing a CompiledFilter key with a CacheValue. Two pairs are equal when their
/// values match and then their keys, each compared with its type's == operator; Equals and
/// GetHashCode use the same two fields.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public struct EntryPair {
  private CompiledFilter key;

  private CacheValue value;

  public EntryPair(CompiledFilter key, CacheValue value) {
    this.key = key;
    this.value = value;
  }

  public CompiledFilter GetKey() {
    return this.key;
  }

  public void SetKey(CompiledFilter key) {
    this.key = key;
  }

  public CacheValue GetValue() {
    return this.value;
  }

  public void SetValue(CacheValue value) {
    this.value = value;
  }

  public static bool operator ==(EntryPair pair, EntryPair pair2) {
    if (pair.value == pair2.value) {
      return pair.key == pair2.key;
    } else {
      return false;
    }
  }

  public static bool operator !=(EntryPair pair, EntryPair pair2) {
    return !(pair == pair2);
  }

  public override bool Equals(object obj) {
    // Only a boxed EntryPair passes this check, so the cast below cannot fail.
    if (obj == null || obj.GetType() != typeof (EntryPair)) {
      return false;
    } else {
      return this == (EntryPair) obj;
    }
  }

  public override int GetHashCode() {
    int hash = ((object) this.value).GetHashCode();
    // Value hash 2 and key hash 5 give 2*31+5 = 67.
    hash = hash * 31 + this.key.GetHashCode();
    return hash;
  }
}
