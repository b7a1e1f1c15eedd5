/*
 * Holds one search result row for display, with every field, dates and duration included, kept as
 * text taken from the pipe-separated records the search window builds.
 */
namespace BradaVan.RIOS.CHW.VideoView
{
    public class Recording
    {
        public string ID { get; set; }                        
        public string CameraName { get; set; }                        
        public string StartDate { get; set; }                        
        public string EndDate { get; set; }                        
        public string Duration { get; set; }                        
        public string Filename { get; set; }                        
        public string Comments { get; set; }        
    }
}
