using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;
using CsBindgen;
using Brireno.Utils;
using Serilog;

namespace Brireno;

internal class InteropCertificates
{
	// ReSharper disable once InconsistentNaming
	const string InteropCertificatesInteropDataKey = "InteropCertificates";

	enum CertificateType
	{
		CAText,
		CA,
		Client,
		Server,
	}

	/// <summary>
	/// Temporary directory only used while the native library writes files; it is deleted after
	/// they are read.
	/// </summary>
	readonly string _certificatesPath = System.IO.Path.Combine(Paths.BrirenoAppData, "certificates");

	/// <summary>
	/// Order must match CertificateType, since GetCertificatePath indexes this array by enum value.
	/// </summary>
	readonly string[] CertificateNames =
	[
		"brireno_ca.pem",
		"brireno_ca.der",
		"brireno_client.p12",
		"brireno_server.p12",
	];

	internal readonly X509Certificate2 ServerCertificate;

	internal readonly X509Certificate2 ClientCertificate;

	internal readonly X509Certificate2 CACertificate;

	internal Data InteropData;

	internal InteropCertificates()
	{
		try
		{
			Data? cachedData = App.Current.Data.Get<Data>(InteropCertificatesInteropDataKey);

			// Regenerates when nothing is cached or the earliest certificate expiry is within 7
			// days of now, e.g. expiry on day 10 with now at day 4 triggers renewal.
			if (cachedData is null || DateTime.Compare(cachedData.ExpirationDate, DateTime.Now.AddDays(7)) <= 0)
			{
				// Certificates will expire soon, we need to regenerate them, 7 days is the margin for a certificate to be healthy
				cachedData = RegenerateCertificates();

				// Certificates are cached, since they are going to be used for the Frontend WS Client and the Node process
				App.Current.Data.Set(InteropCertificatesInteropDataKey, cachedData);
				Log.Information("InteropCertificates: New certificates info saved. Expiration date: {ExpirationDate}",
					cachedData.ExpirationDate.ToShortDateString());
			}
			else
			{
				Log.Debug("InteropCertificates were extracted. Expiration date: {ExpirationDate}",
					cachedData.ExpirationDate.ToShortDateString());
			}

			InteropData = cachedData;
			// All three certificates are opened with the single shared password stored alongside
			// them.
			ServerCertificate = new X509Certificate2(cachedData.ServerCertificate, cachedData.CertificatesPassword);
			ClientCertificate = new X509Certificate2(cachedData.ClientCertificate, cachedData.CertificatesPassword);
			// The cached CA bytes are the PEM file, not the DER one.
			CACertificate = new X509Certificate2(cachedData.CaCertificate, cachedData.CertificatesPassword);
		}
		catch (Exception e)
		{
			Log.Fatal(e, "Failed to initialize InteropCertificates");
			throw new IOException("Failed to initialize certificates", e);
		}
	}

	Data RegenerateCertificates()
	{
		// Certificates need to be password protected to be valid for the Node process and the Back/Frontend WS Client connection
		string password = Utils.Random.String(Utils.Random.SymbolType.Both, 32);

		// Certificates need to be created in a directory accessible for the native library
		System.IO.Directory.CreateDirectory(_certificatesPath);

		// Native library can be used to generate certificates, including CA Certificate
		NativeMethods.GenerateMtls(_certificatesPath, password);

		Data cachedData;

		try
		{
			// Certificates are cached, since they are going to be used for the Frontend WS Client and the Node process
			cachedData = new Data(
				password,
				System.IO.File.ReadAllBytes(GetCertificatePath(CertificateType.CAText)),
				System.IO.File.ReadAllBytes(GetCertificatePath(CertificateType.Server)),
				System.IO.File.ReadAllBytes(GetCertificatePath(CertificateType.Client)));

			Log.Information("new InteropCertificates generated successfully");
		}
		catch (Exception e)
		{
			Log.Fatal(e, "InteropCertificates: Failed to read or store certificates");
			throw new IOException("Failed to regenerate certificates", e);
		}
		finally
		{
			// Runs on success and failure, so certificate files never remain on disk after this
			// method.
			DeleteCertificates();
		}

		return cachedData;
	}

	void DeleteCertificates()
	{
		try
		{
			// Delete all certificates
			System.Enum.GetValues<CertificateType>().ToList().ForEach(type => Utils.File.Remove(GetCertificatePath(type)));

			// Delete the certificates directory
			System.IO.Directory.Delete(_certificatesPath);
		}
		catch (Exception e)
		{
			// Cleanup failure is only logged so it cannot replace the certificates already read or
			// the original exception.
			Log.Error(e, "InteropCertificates: Failed to delete certificates");
		}
	}

	string GetCertificatePath(CertificateType type)
	{
		return System.IO.Path.Combine(_certificatesPath, CertificateNames[(int)type]);
	}

	internal sealed class Data : IVersioned
	{
		/// <summary>
		/// Version of the stored JSON shape; changing properties needs a bump and a conversion.
		/// </summary>
		static uint IVersioned.Version => 1;

		static IVersioned IVersioned.ConvertFromVersion(uint version, string json)
		{
			return IVersioned.DefaultConvertFromVersion(version, json);
		}

		public DateTime ExpirationDate { get; set; }

		public string CertificatesPassword { get; set; }

		public byte[] CaCertificate { get; set; }

		public byte[] ServerCertificate { get; set; }

		public byte[] ClientCertificate { get; set; }

		/// <summary>
		/// Deserialisation goes through this constructor, so ExpirationDate is always recomputed
		/// from the certificates rather than taken from JSON.
		/// </summary>
		[JsonConstructor]
		public Data(string certificatesPassword, byte[] caCertificate, byte[] serverCertificate, byte[] clientCertificate)
		{
			CertificatesPassword = certificatesPassword;
			CaCertificate = caCertificate;
			ServerCertificate = serverCertificate;
			ClientCertificate = clientCertificate;

			using X509Certificate2 caCert = new X509Certificate2(CaCertificate, certificatesPassword);
			// ExpirationDate becomes the earliest NotAfter of the three certificates, so renewal
			// happens before any of them lapses.
			DateTime expirationDate = caCert.NotAfter;

			using X509Certificate2 serverCert = new X509Certificate2(ServerCertificate, certificatesPassword);

			if (DateTime.Compare(serverCert.NotAfter, expirationDate) < 0)
			{
				expirationDate = serverCert.NotAfter;
			}

			using X509Certificate2 clientCert = new X509Certificate2(ClientCertificate, certificatesPassword);

			if (DateTime.Compare(clientCert.NotAfter, expirationDate) < 0)
			{
				expirationDate = clientCert.NotAfter;
			}

			ExpirationDate = expirationDate;
		}
	}
}
