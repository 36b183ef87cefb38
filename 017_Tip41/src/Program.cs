using System;

namespace Tip41
{
    class Program
    {
        static void Main(string[] args)
        {
            FileUploader fileUploader = new FileUploader();

            // Suscribir método a evento
            fileUploader.FileUploaded += Progress;

            // Runs synchronously; Progress prints every value before Main returns.
            fileUploader.Upload();
        }

        static void Progress(object sender, FileUploadedEventArgs e)
        {
            // Visualizamos la propiedad de la clase FileUploadedEventArgs
            Console.WriteLine(e.FileProgress);
        }
    }
}
