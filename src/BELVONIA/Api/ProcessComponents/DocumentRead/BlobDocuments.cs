/*
 * Uploads files to the publicly readable "pictures" Azure blob container under random GUID names
 * and returns each blob's URL. Both upload methods go through GetContainer, which parses the
 * storage connection string and creates the container if missing on every call.
 */
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System;
using System.Configuration;
using System.Web;

namespace BELVONIA.Api.ProcessComponents.DocumentRead
{
    public static class BlobDocuments
    {
        public static string GetDocumentorfileUri(HttpPostedFile file)
        {
            CloudBlockBlob blob = GetContainer().GetBlockBlobReference(Guid.NewGuid() + System.IO.Path.GetExtension(file.FileName));
            blob.Properties.ContentType = file.ContentType;
            // Rewinds before the upload and again after it, so the caller can still read the
            // stream from the start.
            file.InputStream.Position = 0;
            blob.UploadFromStream(file.InputStream);
            file.InputStream.Position = 0;
            return blob.Uri.ToString();
        }

        public static string GetDocumentorfileUri4(byte[] content)
        {
            // The name always ends in .pdf and the content type is fixed, whatever the bytes hold.
            CloudBlockBlob blob = GetContainer().GetBlockBlobReference(Guid.NewGuid() + ".pdf");
            blob.Properties.ContentType = "application/pdf";
            blob.UploadFromByteArray(content, 0, content.Length);
            return blob.Uri.ToString();
        }

        private static CloudBlobContainer GetContainer()
        {
            CloudStorageAccount account = CloudStorageAccount.Parse(ConfigurationManager.AppSettings["StorageConnectionString"]);
            CloudBlobContainer container = account.CreateCloudBlobClient().GetContainerReference("pictures");
            container.CreateIfNotExists(BlobContainerPublicAccessType.Blob);
            return container;
        }
    }
}
