/*
 * Sorts a SortableList of videos by Views and prints it, then prints a few string, URL and date
 * extension results, and mails a line about whichever video comes first after the sort.
 */
using System;
using Functions;

namespace Example
{
    /// <summary>
    /// A short use of the Functions library, the way a calling program uses it.
    /// </summary>
    class Program
    {
        public class Video
        {
            public string Title { get; set; }
            public int Views { get; set; }
        }

        static void Main()
        {
            SortableList<Video> videos = new SortableList<Video>
            {
                new Video { Title = "Tides", Views = 1200 },
                new Video { Title = "Aurora", Views = 5400 },
                new Video { Title = "Harbour", Views = 300 }
            };
            videos.Sort("Views", false);
            foreach (Video video in videos)
                Console.WriteLine(video.Views + "\t" + video.Title);

            Console.WriteLine("A long description of the video".Truncate(20));
            // Under the sanitizer's whitelist the b tags stay and the script tags are dropped, but
            // the text between them stays, so this prints <b>Bold</b> alert(1).
            Console.WriteLine("<b>Bold</b> <script>alert(1)</script>".MakeHTMLSafe());
            Console.WriteLine("http://localhost/watch".AddParameterToURL("v", "42"));
            Console.WriteLine(DateTime.Now.AddHours(-3).GetRelativeTime(DateTime.Now));

            // SendMail returns false when sending fails, for example on a malformed recipient, so
            // the result alone decides which line is printed.
            bool sent = Email.SendMail("viewer@example.com", "Most viewed: " + videos[0].Title, "<p>" + videos[0].Title + " has " + videos[0].Views + " views.</p>");
            Console.WriteLine(sent ? "Mail sent." : "Mail not sent.");
        }
    }
}
