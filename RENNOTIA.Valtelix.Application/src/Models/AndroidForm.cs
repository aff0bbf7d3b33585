/*
 * Holds an Id, a form URL and a title for one form.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class AndroidForm
    {
        public long Id { get; set; }
        public string FormUrl { get; set; }
        public string Title { get; set; }
    }
}
