/*
 * Derives keys from a password with MD5 or SHA-1. The password is repeated over 1 MB and hashed,
 * and that hash is then localized by hashing the hash, an engine ID and the hash again. The hash
 * for each algorithm is kept in PasswordHashes, so LocalizePassword needs an earlier
 * EncryptPassword with the same algorithm on this instance. Results are read from the algorithm's
 * Hash property, so each call replaces the previous result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace CommonUtils
{
	public class SnmpSecurityService
	{
		//
		// Private data
		//

		private MD5 Md5;
		private SHA1 Sha1;
		/// <summary>
		/// Shared 72-byte scratch buffer: 64 bytes per block when hashing the password, and up to
		/// 2*20+32 bytes when localizing with SHA-1.
		/// </summary>
		private byte[] PasswordBuffer;
		private bool PasswordComputed;
		private Dictionary<HashAlgorithm, byte[]> PasswordHashes;

		public SnmpSecurityService()
		{
			Md5 = new MD5CryptoServiceProvider();
			Sha1 = new SHA1CryptoServiceProvider();
			PasswordBuffer = new byte[72];
			PasswordComputed = false;
			PasswordHashes = new Dictionary<HashAlgorithm, byte[]>();
		}

		private void EncryptPassword(HashAlgorithm algorithm, string Password)
		{

			byte[] data = null;
			if (Password != null)
				data = System.Text.Encoding.UTF8.GetBytes(Password);
			// A null or empty password hashes zero-filled blocks instead.
			int dataCount = 0;
			if (data != null)
				dataCount = data.Length;
			// k keeps running across blocks, so the password repeats without restarting at each
			// block. For a 3-byte password, the second block starts where the first stopped.
			// 1048576/64 = 16384 blocks are hashed.
			uint i, j, k;
			
			//
			// Initialise hashing
			//
			algorithm.Initialize();

			//
			// Hashing cycle - 1 Mb of data
			//
			for(j=0, k=0; j<(1024*1024); j+= 64)
			{
				//
				// Copying data into buffer
				//
				if (data == null || dataCount == 0)
					Array.Clear(PasswordBuffer, 0, 64);
				else
					for(i = 0; i<64; i++)
						PasswordBuffer[i] = data[(k++) % data.Length];
					
				algorithm.TransformBlock(PasswordBuffer, 0, 64, null, 0);
			}
			// The zero-length final block only finishes the hash so that Hash can be read.
			algorithm.TransformFinalBlock(PasswordBuffer, 0, 0);
			PasswordHashes[algorithm] = algorithm.Hash;
			PasswordComputed = true;
		}

		private void LocalizePassword(HashAlgorithm algorithm, byte[] EngineId)
		{
			int engineSize = EngineId.Length;
			int hashSize = algorithm.HashSize/8;
			// At most 32 engine-ID bytes are used, which keeps 2*hashSize+engineSize within the
			// 72-byte buffer. For MD5 with a 12-byte engine ID, 16+12+16 = 44 bytes are hashed.
			if (engineSize > 32)
				engineSize = 32;
			
			byte[] PasswordHash;
			// Throws SystemException unless this algorithm's password hash has been computed.
			if (!PasswordComputed || !PasswordHashes.TryGetValue(algorithm, out PasswordHash))
				throw new System.SystemException("Encrypt password first");
			Array.Copy(PasswordHash, PasswordBuffer, hashSize);
			Array.Copy(EngineId, 0, PasswordBuffer, hashSize, engineSize);
			Array.Copy(PasswordHash, 0, PasswordBuffer, hashSize+engineSize, hashSize);
			
			algorithm.Initialize();
			algorithm.ComputeHash(PasswordBuffer, 0, 2*hashSize + engineSize);
		}
		
		//
		// Public interface
		//
		public byte[] EncryptPasswordMd5(string Password)
		{
			EncryptPassword(Md5, Password);
			return Md5.Hash;
		}

		public byte[] LocalizePasswordMd5(byte[] EngineId)
		{
			LocalizePassword(Md5, EngineId);
			return Md5.Hash;
		}

		public byte[] EncryptLocalizePasswordMd5(string Password, byte[] EngineId)
		{
			EncryptPassword(Md5, Password);
			LocalizePassword(Md5, EngineId);
			return Md5.Hash;
		}

		public byte[] EncryptPasswordSha1(string Password)
		{
			EncryptPassword(Sha1, Password);
			return Sha1.Hash;
		}

		public byte[] LocalizePasswordSha1(byte[] EngineId)
		{
			LocalizePassword(Sha1, EngineId);
			return Sha1.Hash;
		}

		public byte[] EncryptLocalizePasswordSha1(string Password, byte[] EngineId)
		{
			EncryptPassword(Sha1, Password);
			LocalizePassword(Sha1, EngineId);
			return Sha1.Hash;
		}
	}
}
