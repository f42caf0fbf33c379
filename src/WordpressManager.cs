/*
 * Client for the site's JSON endpoints, plus the models they fill. Every Download method sends one
 * GET with a new HttpClient, reads the body as a string and deserializes it with Newtonsoft.Json.
 * Any exception in that sequence is caught, and the method returns an empty list, or null for the
 * category call, so pages can bind the result without handling errors. Articolo adds computed
 * properties that pages bind to or render.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using System.Globalization;

namespace Bradevex
{
    public class WordpressManager
    {
        /// <summary>
        /// Single shared instance used by every page; the class holds no fields, so each call is
        /// independent.
        /// </summary>
        public static WordpressManager Shared = new WordpressManager();

        public async Task<CategoryResponse> DownloadContenutoCategoria(string categoriaSlug)
        {
            var url = $"http://fitnessclub.example/api/get_category_posts/?slug={categoriaSlug}";

            var httpClient = new HttpClient();

            try
            {
                // GetAsync does not throw for an error status, so an error body reaches the
                // deserializer; if that body is not valid JSON, the catch below handles it.
                var response = await (await httpClient.GetAsync(url)).Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<CategoryResponse>(response);
            }
            catch (Exception)
            {
                // Callers use null-conditional access on this result.
                return null;
            }
        }

        public async Task<List<Corso>> DownloadCorsiFuturi()
        {
            var url = $"http://fitnessclub.example/eventiJson.php";

            var httpClient = new HttpClient();

            try
            {
                var response = await (await httpClient.GetAsync(url)).Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<List<Corso>>(response);
            }
            catch (Exception)
            {
                return new List<Corso>();
            }
        }

        public async Task<List<string>> DownloadGalleriaFotografica()
        {
            var url = $"http://fitnessclub.example/galleriaJson.php";

            var httpClient = new HttpClient();

            try
            {
                var response = await (await httpClient.GetAsync(url)).Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<List<string>>(response);
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        public async Task<List<Citta>> DownloadTrainingCenters()
        {
            var url = $"http://fitnessclub.example/timer/listaCentri.php";

            var httpClient = new HttpClient();

            try
            {
                var response = await (await httpClient.GetAsync(url)).Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<List<Citta>>(response);
            }
            catch (Exception)
            {
                return new List<Citta>();
            }
        }

        public async Task<List<Qualifica>> DownloadQualifiche(Trainer trainer)
        {
            // trainer must be non-null: its ID is read before the try, so a null trainer throws to
            // the caller.
            var url = $"http://fitnessclub.example/timer/qualificheTrainer.php?trainer={trainer.ID}";

            var httpClient = new HttpClient();

            try
            {
                var response = await (await httpClient.GetAsync(url)).Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<List<Qualifica>>(response);
            }
            catch (Exception)
            {
                return new List<Qualifica>();
            }
        }

    }

    public class CategoryResponse
    {
        public string status { get; set; }
        /// <summary>
        /// category.title becomes the list page's title and posts become its items.
        /// </summary>
        public Categoria category { get; set; }
        public List<Articolo> posts { get; set; }
    }

    public class ArticoloResponse
    {
        public string status { get; set; }
        public Articolo post { get; set; }
    }

    public class Articolo
    {
        public int id { get; set; }
        public string url { get; set; }
        public string title_plain { get; set; }
        public string content { get; set; }
        public string date { get; set; }
        public string thumbnail { get; set; }
        public string comment_status { get; set; }

        public string DisqusUrl
        {
            get
            {
                // Only the exact value "closed" disables comments; any other status, including
                // null, yields a URL.
                if (comment_status == "closed")
                {
                    return null;
                }
                else
                {
                    // The post id goes into the thread identifier and url into t_u; the rest of
                    // the string is fixed.
                    return $"https://disqus.com/embed/comments/?base=default&f=fitness-club&t_i={id}%20http%3A%2F%2Ffitnessclub.example%2F%3Fp%3D{id}" + $"&t_u={url}" + "&s_o=default#version=764be64b45588e3d4124c2234e67fa3c";
                }
            }
        }
        public string Foto
        {
            get
            {
                // A null or empty thumbnail falls back to the placeholder image.
                if (!string.IsNullOrEmpty(thumbnail))
                {
                    return thumbnail;
                }
                else
                {
                    return "http://www.fitnessclub.example/placeholdercrs.jpg";
                }
            }
        }
        public string BeautifiedContent
        {
            get
            {
                // Makes images fit the width and centers a body 90% wide with wrapped white text.
                string css = "<!DOCTYPE html> <html> <head> <style> img { width:100% !important; height:auto !important; } body {font-family: -apple-system, BlinkMacSystemFont, sans-serif !important; width: 90% !important; margin: 0 auto !important; overflow-wrap: break-word; word-wrap: break-word; color:white;} html:{} </style> </head> <body>";
                // The title is HTML-encoded, so "A & B" becomes "A &amp; B". The content is
                // inserted as HTML, so the post's own markup renders.
                string h = $"<h2>{System.Net.WebUtility.HtmlEncode(title_plain)}</h2>";
                string end = "</body> </html>";
                return css + h + content + end;
            }
        }

        public string BeautifiedDateString
        {
            get
            {
                // date must match yyyy-MM-dd HH:mm:ss exactly, or ParseExact throws
                // FormatException; "D" then formats the long date in the current culture.
                var bella = DateTime.ParseExact(this.date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                return bella.ToString("D");
            }
        }

    }

    /// <summary>
    /// Adds no members to WebView; ContentutoPage hosts the article HTML in it.
    /// </summary>
    public class ArticoloWebView : Xamarin.Forms.WebView
    {
        public ArticoloWebView()
        {
        }
    }


    public class Categoria
    {
        public int id { get; set; }
        public string title { get; set; }
        public string slug { get; set; }
    }

}
