/*
 * Configures the inherited Gost28147 object at construction, calling setDKE with dke before setRKE
 * with the key.
 */
using System;
using CSPLibNET;
using Org.BouncyCastle.Crypto.Parameters;
using System.Diagnostics.Contracts;

namespace CSPLibNET
{
  public class Gost28147SimpleReplace : Gost28147
  {
    public Gost28147SimpleReplace(byte[] dke, byte[] key, bool encryption)
    {
      setDKE(dke);
      setRKE(key, encryption);
    }
  }
}
