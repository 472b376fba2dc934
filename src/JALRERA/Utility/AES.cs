/*
 * Encrypts and decrypts with Rijndael using the fixed key and IV from the two constants, in two
 * formats. The string pair turns UTF-8 text into Base64 ciphertext with PKCS7 padding, and back.
 * The byte pair works on raw bytes with zero padding. Data must be decrypted by the overload
 * matching the one that encrypted it, because the padding differs. The block size is 256 bits, so
 * this is Rijndael with 32-byte blocks rather than standard 128-bit-block AES.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace JALRERA.Utility{
	public static class AES {
		
		/// <summary>
		/// Each constant must encode to exactly 32 bytes: the key for the 256-bit key size, and the
		/// IV for the 256-bit block size.
		/// </summary>
		private const string sKy = "PLACEHOLDER_AES_KEY_32_BYTES_XXX";
		private const string sIV = "PLACEHOLDER_AES_IV_32_BYTES_XXXX";
			private const int KeySize = 256;

			/// <summary>
			/// 256-bit blocks mean the IV is 32 bytes and both padding modes round data up to
			/// multiples of 32 bytes.
			/// </summary>
			private const int BlockSize = 256;
			
			/// <summary>
			/// Encrypt
			/// </summary>
			/// <returns>The encrypt.</returns>
			/// <param name="Input">Input.</param>
			public static string Encrypt(string Input)
			{
				//AES暗号化サービスプロバイダ
				var Aes = new RijndaelManaged();
				
				//鍵サイズ（ビット単位）
				Aes.KeySize = KeySize;
				
				Aes.BlockSize = BlockSize;

				//パディングモード
				Aes.Padding = PaddingMode.PKCS7;

				//秘密鍵
				Aes.Key = ASCIIEncoding.ASCII.GetBytes(sKy);
				
				//初期化ベクタ
				Aes.IV = ASCIIEncoding.ASCII.GetBytes(sIV);
				
				//暗号化オブジェクトを生成
				var Encryptor = Aes.CreateEncryptor(Aes.Key, Aes.IV);
				
				byte[] Encrypted = null;
				
				using (var ms = new MemoryStream())
				{
					//ストリームを暗号化モードに設定して暗号化ストリームを生成
					using (var cs = new CryptoStream(ms, Encryptor, CryptoStreamMode.Write))
					{
						//文字列をバイト配列に変換
						byte[] Plains = Encoding.UTF8.GetBytes(Input);
						
						//暗号化
						cs.Write(Plains, 0, Plains.Length);
					}
					
					// The inner using has already closed the CryptoStream, which wrote the final
					// padded block; reading ms earlier would miss it.
					Encrypted = ms.ToArray();
				}
			
				//バイト配列をBase64形式に変換
				string Output = Convert.ToBase64String(Encrypted);
				
				// Example: a 5-byte UTF-8 input pads to one 32-byte block, giving 44 Base64
				// characters. An empty string also yields a full padding block.
				return Output;
			}
			
			/// <summary>
			/// Encrypt
			/// </summary>
			/// <returns>The encrypt.</returns>
			/// <param name="binData">binの暗号化データ</param>
			public static byte[] Encrypt(byte[] binData)
			{
				// 暗号化アルゴリズムを指定する
				RijndaelManaged rijndael = new RijndaelManaged();
				// Zero padding fills the last block with zero bytes, and decryption can't tell
				// them from data, so trailing zeros come back in the output.
				rijndael.Padding = PaddingMode.Zeros;
				rijndael.Mode = CipherMode.CBC;
				rijndael.KeySize = KeySize;
				rijndael.BlockSize = BlockSize;

				// 共通鍵と初期ベクタを設定する
				byte[] key = new byte[0];
				byte[] iv = new byte[0];
				// UTF-8 here and ASCII in the string overloads give the same bytes only while the
				// constants hold plain ASCII characters.
				key = Encoding.UTF8.GetBytes(sKy);
				iv = Encoding.UTF8.GetBytes(sIV);

				// 暗号化オブジェクトの作成
				ICryptoTransform encryptor = rijndael.CreateEncryptor(key, iv);

				// 暗号化されたデータの出力先となるストリーム
				MemoryStream encStream = new MemoryStream();
				CryptoStream encCS = new CryptoStream(
					encStream, encryptor, CryptoStreamMode.Write);

				// デバイスへ暗号化データの書き込み
				byte[] dec = binData;
				encCS.Write(dec, 0, dec.Length);
				// FlushFinalBlock pads and writes the last block; for example, 40 bytes in gives
				// 64 bytes out.
				encCS.FlushFinalBlock();

				// 暗号化されたデータの取得
				byte[] enc = encStream.ToArray();

				return enc;
			}
			
			/// <summary>
			/// Decrypt
			/// </summary>
			/// <returns>The decrypt.</returns>
			/// <param name="Input">Input.</param>
			public static string Decrypt(string Input)
			{
				//AES暗号化サービスプロバイダ
				var Aes = new RijndaelManaged();
				
				Aes.KeySize = KeySize;
				
				Aes.BlockSize = BlockSize;

				// CBC is also the RijndaelManaged default, so the string Encrypt, which doesn't
				// set Mode, uses the same mode.
				Aes.Mode = CipherMode.CBC;

				//パディングモード
				Aes.Padding = PaddingMode.PKCS7;

				//秘密鍵
				Aes.Key = ASCIIEncoding.ASCII.GetBytes(sKy);
				
				//初期化ベクタ
				Aes.IV = ASCIIEncoding.ASCII.GetBytes(sIV);
				

				
				//復号化オブジェクトを生成
				var Decryptor = Aes.CreateDecryptor();
				
				byte[] Plains = null;
				
				using (var ms = new MemoryStream())
				{

					
					//ストリームを復号化モードに設定して復号化ストリームを生成
					using (var cs = new CryptoStream(ms, Decryptor, CryptoStreamMode.Write))
					{
						//Base64形式の文字列をバイト配列に変換
						byte[] Encrypted = Convert.FromBase64String(Input);
						
						//復号化（復号化したデータはインスタンス作成時に指定したメモリストリームに書き込まれる）
						cs.Write(Encrypted, 0, Encrypted.Length);
						
					}
					
					// Holds the plaintext with the PKCS7 padding removed; a wrong key or damaged
					// input can throw when the CryptoStream is closed.
					Plains = ms.ToArray();
				}

				//バイト配列を文字列に変換
				string Output = Encoding.UTF8.GetString(Plains);
				
				return Output;
			}
			
			/// <summary>
			/// Decrypt
			/// </summary>
			/// <returns>The decrypt.</returns>
			/// <param name="binData">暗号化されたデータ</param>
			public static byte[] Decrypt(byte[] binData)
			{
				// 暗号化アルゴリズムを指定する
				RijndaelManaged rijndael = new RijndaelManaged();
				rijndael.Padding = PaddingMode.Zeros;
				rijndael.Mode = CipherMode.CBC;
				rijndael.KeySize = KeySize;
				rijndael.BlockSize = BlockSize;

				// 共通鍵と初期ベクタを設定する
				byte[] key = new byte[0];
				byte[] iv = new byte[0];
				key = Encoding.UTF8.GetBytes(sKy);
				iv = Encoding.UTF8.GetBytes(sIV);

				// 複号化オブジェクトの作成
				ICryptoTransform decryptor = rijndael.CreateDecryptor(key, iv);

				// 復号化処理.
				byte[] enc = binData;
				// The buffer is sized to the ciphertext, so the result keeps the zero padding: 64
				// encrypted bytes give 64 bytes back, including any trailing zeros.
				byte[] dec = new byte[enc.Length];
				MemoryStream rawStream = new MemoryStream(enc);
				CryptoStream encStream = new CryptoStream(
					rawStream, decryptor, CryptoStreamMode.Read);
				encStream.Read(dec, 0, dec.Length);

				return dec;
			}
	}

}
