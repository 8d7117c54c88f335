/*
 * Copies a file into the application's base directory, either byte for byte or, for banners with
 * isRar set, by re-encoding the image through GetPicThumbnail at a JPEG quality of rate. Both copy
 * methods build the target from AppDomain.CurrentDomain.BaseDirectory and treat a source that
 * resolves to the same full path (case-insensitive) as already copied. Otherwise they delete any
 * existing target first. CreateFile writes a byte array to a path, and load or I/O errors are
 * rethrown to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Ixdenex.Global
{
	public class FileHelper
	{
		public static bool CopyBannerFileToStartPath(string fullName, string newName, bool isRar, int rate, ref string newFile, ref string message)
		{
			bool result;
			try
			{
				FileInfo fileInfo = new FileInfo(fullName);
				// The name is appended with no separator, unlike CopyFileToStartPath, so this
				// relies on BaseDirectory already ending in one.
				newFile = AppDomain.CurrentDomain.BaseDirectory + newName;
				// When source and target match and isRar is true, nothing is deleted and control
				// falls through to re-encode onto the same path.
				if (string.Equals(Path.GetFullPath(fullName), Path.GetFullPath(newFile), StringComparison.OrdinalIgnoreCase))
				{
					if (!isRar)
					{
						message = "";
						return true;
					}
				}
				else if (File.Exists(newFile))
				{
					// The delete is needed because the target stream below opens with
					// FileMode.CreateNew, which throws if the file exists.
					File.Delete(newFile);
				}
				if (!isRar)
				{
					FileStream sourceStream = new FileStream(fullName, FileMode.Open);
					FileStream targetStream = new FileStream(newFile, FileMode.CreateNew);
					int chunk = 0;
					// Copies in 1024-byte steps. For a 2500-byte file it runs chunks 0 and 1
					// whole, then chunk 2 hits the final branch and copies the remaining 2500 -
					// 2048 = 452 bytes.
					while (chunk <= fileInfo.Length / 1024L)
					{
						if ((long)((chunk + 1) * 1024) > fileInfo.Length)
						{
							byte[] lastBuffer = new byte[(int)fileInfo.Length];
							sourceStream.Read(lastBuffer, chunk * 1024, lastBuffer.Length - chunk * 1024);
							targetStream.Write(lastBuffer, chunk * 1024, lastBuffer.Length - chunk * 1024);
							break;
						}
						// The buffer is grown each pass so that offset chunk * 1024 stays within
						// its bounds.
						byte[] buffer = new byte[chunk * 1024 + 1024];
						sourceStream.Read(buffer, chunk * 1024, 1024);
						targetStream.Write(buffer, chunk * 1024, 1024);
						chunk++;
					}
					sourceStream.Close();
					targetStream.Close();
				}
				else
				{
					// The re-encode result is returned as is, and message is left unchanged on
					// this path.
					result = FileHelper.GetPicThumbnail(fullName, newFile, rate);
					return result;
				}
				message = "";
				result = true;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return result;
		}

		public static bool GetPicThumbnail(string sFile, string dFile, int flag)
		{
			bool result;
			try
			{
				Image image = Image.FromFile(sFile);
				ImageFormat rawFormat = image.RawFormat;
				// The output keeps the source dimensions, so the image is re-encoded at the same
				// size rather than shrunk, drawn at the origin.
				Size size = new Size(image.Width, image.Height);
				int width = size.Width;
				int height = size.Height;
				Bitmap bitmap = new Bitmap(width, height);
				Graphics graphics = Graphics.FromImage(bitmap);
				// The WhiteSmoke fill shows through any transparent pixels of the source.
				graphics.Clear(Color.WhiteSmoke);
				graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(image, new Rectangle((width - width) / 2, (height - height) / 2, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
				// The Graphics is released before saving so drawing is complete on the bitmap.
				graphics.Dispose();
				EncoderParameters encoderParameters = new EncoderParameters();
				long[] qualityValues = new long[]
				{
					(long)flag
				};
				// flag is the GDI+ JPEG quality level, typically 0 to 100.
				EncoderParameter encoderParameter = new EncoderParameter(Encoder.Quality, qualityValues);
				encoderParameters.Param[0] = encoderParameter;
				try
				{
					ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
					ImageCodecInfo imageCodecInfo = null;
					for (int i = 0; i < imageEncoders.Length; i++)
					{
						if (imageEncoders[i].FormatDescription.Equals("JPEG"))
						{
							imageCodecInfo = imageEncoders[i];
							break;
						}
					}
					if (imageCodecInfo != null)
					{
						bitmap.Save(dFile, imageCodecInfo, encoderParameters);
					}
					else
					{
						// If no encoder describes itself as JPEG, the bitmap is saved in the
						// source's format and the quality setting is not used.
						bitmap.Save(dFile, rawFormat);
					}
					result = true;
				}
				catch
				{
					// A failed save reports false instead of throwing, while load failures reach
					// the outer handler.
					result = false;
				}
				finally
				{
					image.Dispose();
					bitmap.Dispose();
				}
			}
			catch (Exception ex)
			{
				// Wraps the error in a new Exception whose message prefixes the original's full
				// text.
				throw new Exception("获取图片略略缩图出错：" + ex.ToString());
			}
			return result;
		}

		public static bool CopyFileToStartPath(string fullName, string newName, ref string newFile, ref string message)
		{
			bool result;
			try
			{
				FileInfo fileInfo = new FileInfo(fullName);
				newFile = AppDomain.CurrentDomain.BaseDirectory + "\\" + newName;
				if (string.Equals(Path.GetFullPath(fullName), Path.GetFullPath(newFile), StringComparison.OrdinalIgnoreCase))
				{
					message = "";
					result = true;
				}
				else
				{
					if (File.Exists(newFile))
					{
						File.Delete(newFile);
					}
					FileStream sourceStream = new FileStream(fullName, FileMode.Open);
					FileStream targetStream = new FileStream(newFile, FileMode.CreateNew);
					int chunk = 0;
					while (chunk <= fileInfo.Length / 1024L)
					{
						if ((long)((chunk + 1) * 1024) > fileInfo.Length)
						{
							byte[] lastBuffer = new byte[(int)fileInfo.Length];
							sourceStream.Read(lastBuffer, chunk * 1024, lastBuffer.Length - chunk * 1024);
							targetStream.Write(lastBuffer, chunk * 1024, lastBuffer.Length - chunk * 1024);
							break;
						}
						byte[] buffer = new byte[chunk * 1024 + 1024];
						sourceStream.Read(buffer, chunk * 1024, 1024);
						targetStream.Write(buffer, chunk * 1024, 1024);
						chunk++;
					}
					sourceStream.Close();
					targetStream.Close();
					message = "";
					result = true;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return result;
		}

		public static bool CreateFile(string file, byte[] bytes, ref string message)
		{
			try
			{
				// FileMode.Create truncates an existing file or creates a new one.
				FileStream fileStream = new FileStream(file, FileMode.Create);
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Close();
				return true;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
