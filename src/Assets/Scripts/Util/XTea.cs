/*
 * XTEA block cipher over 8-byte blocks with a 128-bit key held as four uints, running 32 cycles
 * per block and using big-endian byte order for every conversion. The binary methods add a 4-byte
 * plain length prefix and zero-pad the data to whole blocks. The string methods zero-pad UTF-8
 * text and strip trailing zero bytes on the way back. The public encrypt and decrypt methods route
 * through _Encrypt and _Decrypt, which work in place on the buffer using the key that each
 * constructor sets.
 */
using System;
using System.Text;

public sealed class XTea
{
	//Fields
	private uint[] k;


	//Constructors
	public XTea()
	{ SetKey(); }
	public XTea(uint[] key)
	{ SetKey(key); }
	public XTea(string key)
	{ SetKey(key); }
	public XTea(uint key1, uint key2, uint key3, uint key4)
	{ SetKey(key1, key2, key3, key4); }


	//Properties
	public uint[] Key
	{
		// Returns the internal array itself, so changing its elements changes the key.
		get { return k; }
	}

	/// <summary>
	/// Big-endian, the same layout SetKey(byte[]) reads, so passing this back restores the key.
	/// </summary>
	public byte[] KeyInArray
	{
		get
		{
			byte[] bytes = new byte[16];
			ToBytes(k[0], bytes, 0);
			ToBytes(k[1], bytes, 4);
			ToBytes(k[2], bytes, 8);
			ToBytes(k[3], bytes, 12);
			return bytes;
		}
	}


	//Methods
	public void SetKey()
	{
		byte[] randomKey = new byte[16];
		// With no arguments, the key is 16 random bytes from the cryptographic random number
		// generator.
		new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(randomKey);
		SetKey(randomKey);
	}

	public void SetKey(uint key1, uint key2, uint key3, uint key4)
	{
		k = new uint[4];
		k[0] = key1;
		k[1] = key2;
		k[2] = key3;
		k[3] = key4;
	}

	public void SetKey(uint[] key)
	{
		// Only the first four values are used; missing ones become 0.
		int src_length = key.Length;
		int dest_length = 4;
		k = new uint[dest_length];
		for(int i = 0; i < dest_length; i++)
		{
			if(i < src_length)
			{
				k[i] = key[i];
			}
			else
			{
				k[i] = 0;
			}
		}
	}

	public void SetKey(byte[] key)
	{
		int src_length = key.Length;
		int dest_length = 16;
		byte[] buffer = null;

		// Keys of 16 bytes or more use only their first 16 bytes; shorter keys are zero-padded to
		// 16.
		if(src_length >= 16)
		{
			buffer = key;
		}
		else
		{
			buffer = new byte[dest_length];
			for(int i = 0; i < dest_length; i++)
			{
				if(i < src_length)
				{
					buffer[i] = key[i];
				}
				else
				{
					buffer[i] = 0x00;
				}
			}
		}

		k = new uint[4];
		for(int i = 0, offset = 0; i < 4; i++, offset += 4)
		{
			k[i] = ToUInt32(buffer, offset);
		}
	}

	public void SetKey(string key)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(key);
		SetKey(bytes);
	}



	//Encryptions
	private bool _Encrypt(byte[] buffer, int offset, int length)
	{
		// Returns false and leaves the buffer untouched when length is not a multiple of 8.
		if(length != (length / 8) * 8)
		{
			return false;
		}

		//delta = floor(2^32 / phi) phi = 1.618
		uint delta = 0x9E3779B9;

		for(int i = 0; i < length; i+=8)
		{
			uint sum = 0;
			uint num1 = ToUInt32(buffer, offset+i);
			uint num2 = ToUInt32(buffer, offset+i+4);

			for(int j = 0; j < 32; j++)
			{
				// In C#, + binds tighter than ^, so the key word is added to sum before the XOR.
				// The two halves take their key words from different bits of sum.
				num1 += (((num2 << 4) ^ (num2 >> 5)) + num2) ^ sum + k[(sum & 3)];
				sum += delta;
				num2 += (((num1 << 4) ^ (num1 >> 5)) + num1) ^ sum + k[((sum >> 11) & 3)];
			}
			ToBytes(num1, buffer, offset+i);
			ToBytes(num2, buffer, offset+i+4);
		}
		return true;
	}

	public byte[] EncryptBinary(byte[] clear, int offset, int length)
	{
		// There is always at least one padding byte: 5 bytes give 8 + 4 = 12, and 8 bytes give 16
		// + 4 = 20. The first 4 bytes hold the clear length and are not encrypted.
		int new_length = ((length + 8) / 8) * 8 + 4;
		byte[] buffer = new byte[new_length];
		ToBytes((UInt32)length, buffer, 0);
		Buffer.BlockCopy(clear, offset, buffer, 4, length);

		if(_Encrypt(buffer, 4, new_length - 4))
		{
			return buffer;
		}
		return null;
	}

	public byte[] EncryptBinary(byte[] clear)
	{
		return EncryptBinary(clear, 0, clear.Length);
	}

	public string EncryptBinaryWithBase64(byte[] clear)
	{
		return System.Convert.ToBase64String(EncryptBinary(clear));
	}

	public byte[] EncryptString(string clear)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(clear);
		// Always adds at least one zero byte, so "abc" (3 bytes) becomes one 8-byte block, and 8
		// bytes become 16.
		int length = ((bytes.Length + 8) / 8) * 8;
		byte[] buffer = new byte[length];
		Buffer.BlockCopy(bytes, 0, buffer, 0, bytes.Length);

		if(_Encrypt(buffer, 0, length))
		{
			return buffer;
		}
		return null;
	}

	public string EncryptStringWithBase64(string clear)
	{
		return System.Convert.ToBase64String(EncryptString(clear));
	}



	//Decryptions
	private bool _Decrypt(byte[] buffer, int offset, int length)
	{
		if(length != (length / 8) * 8)
		{
			return false;
		}

		//delta = floor(2^32 / phi) phi = 1.618
		uint delta = 0x9E3779B9;
		for(int i = 0; i < length; i += 8)
		{
			// 0xC6EF3720 is delta times 32 wrapped to 32 bits, which is the sum after all
			// encryption cycles, so decryption runs the cycles in reverse.
			uint sum = 0xC6EF3720;
			uint num1 = ToUInt32(buffer, offset+i);
			uint num2 = ToUInt32(buffer, offset+i+4);

			for(int j = 0; j < 32; j++)
			{
				num2 -= (((num1 << 4) ^ (num1 >> 5)) + num1) ^ sum + k[((sum >> 11) & 3)];
				sum -= delta;
				num1 -= (((num2 << 4) ^ (num2 >> 5)) + num2) ^ sum + k[sum & 3];
			}
			ToBytes(num1, buffer, offset+i);
			ToBytes(num2, buffer, offset+i+4);
		}
		return true;
	}

	public byte[] DecryptBinary(byte[] buffer, int offset, int length)
	{
		// 12 is the smallest valid input: 4 length bytes plus one block.
		if(length < 12)
		{
			return null;
		}

		// Read before decrypting because the length prefix is not encrypted.
		int clear_length = (int)ToUInt32(buffer, offset);
		if(_Decrypt(buffer, offset+4, length-4))
		{
			byte[] clear = new byte[clear_length];
			Buffer.BlockCopy(buffer, offset+4, clear, 0, clear_length);
			return clear;
		}
		return null;
	}

	public byte[] DecryptBinary(byte[] buffer)
	{
		return DecryptBinary(buffer, 0, buffer.Length);
	}

	public byte[] DecryptBinaryWithBase64(string base64)
	{
		return DecryptBinary(System.Convert.FromBase64String(base64));
	}

	public string DecryptString(byte[] buffer, int offset, int length)
	{
		if(_Decrypt(buffer, offset, length))
		{
			// Scans back to the last non-zero byte, so a string that ended in NUL characters comes
			// back without them, and an all-zero buffer gives an empty string.
			for(int i = length-1; i >= 0; i--)
			{
				if(buffer[offset+i] != 0x00)
				{
					return Encoding.UTF8.GetString(buffer, offset, i + 1);
				}
			}
			return string.Empty;
		}
		return null;
	}

	public string DecryptString(byte[] buffer)
	{
		return DecryptString(buffer, 0, buffer.Length);
	}

	public string DecryptStringWithBase64(string base64)
	{
		return DecryptString(System.Convert.FromBase64String(base64));
	}



	//Converter
	private uint ToUInt32(byte[] bytes, int offset)
	{
		uint value = 0;
		// Big-endian: the first byte is the most significant.
		value += (uint)bytes[offset++] << 24;
		value += (uint)bytes[offset++] << 16;
		value += (uint)bytes[offset++] <<  8;
		value += (uint)bytes[offset++];
		return value;
	}

	private void ToBytes(uint n, byte[] bytes, int offset)
	{
		bytes[offset++] = (byte)(n >> 24);
		bytes[offset++] = (byte)(n >> 16);
		bytes[offset++] = (byte)(n >>  8);
		bytes[offset  ] = (byte)(n);
	}

	private uint ToUInt32(string s)
	{
		// Packs the code values of the first four characters big-endian; ToString(uint) splits a
		// value back into four characters.
		uint value = (uint)(s[0]) << 24;
		value += (uint)(s[1]) << 16;
		value += (uint)(s[2]) <<  8;
		value += (uint)(s[3]);
		return value;
	}

	private string ToString(uint n)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append((char)((n >> 24) & 0xFF));
		sb.Append((char)((n >> 16) & 0xFF));
		sb.Append((char)((n >>  8) & 0xFF));
		sb.Append((char)( n        & 0xFF));
		return sb.ToString();
	}
}
