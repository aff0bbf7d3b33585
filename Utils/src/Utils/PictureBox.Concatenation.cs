/*
 * Renders an image upload box: a preview area shows either the supplied base64 image or a
 * placeholder person icon, followed by a file input limited to PNG and JPEG and two icon panels.
 * MaxAllowLength is only written out as an attribute on the container; the tag helper itself never
 * checks a file size.
 */
using Microsoft.AspNetCore.Razor.TagHelpers;

namespace Utils
{
    /// <summary>
    /// تگ هلپر پیکچر باکس
    /// </summary>
    [HtmlTargetElement("pictureBox")]
    public class PictureBox : TagHelper
    {
        /// <summary>
        /// حداکثر حجم مجار در نظر گرفته شده فایل عکس
        /// </summary>
        public int MaxAllowLength { get; set; }

        public string Id { get; set; }
        public string FileImage64 { get; set; }

        public override void Process(TagHelperContext context, TagHelperOutput output)
        {
            string inner;
            // When FileImage64 is empty, an inline placeholder SVG is shown instead of an img
            // element.
            if (FileImage64.IsEmpty())
            {
                inner = @"<svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' viewBox='0 0 24 24' version='1.1' style='fill: #666666;'>
                            <g>
                                <path style='' d ='M 12 4 C 9.789063 4 8 5.789063 8 8 C 8 10.210938 9.789063 12 12 12 C 14.210938 12 16 10.210938 16 8 C 16 5.789063 14.210938 4 12 4 Z M 12 14 L 9 17 L 8.40625 14.59375 C 5.105469 15.695313 4 18 4 18 L 4 20 L 20 20 L 20 18 C 20 18 18.894531 15.695313 15.59375 14.59375 L 15 17 Z ' />
                            </g>
                        </svg>";
            }
            else
            {
                // The stored value goes through ToBase64Image to build the img source.
                inner = "<img src='" + FileImage64.ToBase64Image() + "' />";
            }

            output.TagName = "div";
            output.Attributes.RemoveAll("class");
            output.Attributes.SetAttribute("id", Id);
            // This is written as a plain attribute named MaxAllowLength on the container,
            // alongside the id.
            output.Attributes.SetAttribute("MaxAllowLength", MaxAllowLength);
            output.Attributes.SetAttribute("class", "container-upload");
            output.Content.AppendHtml("<div class='picture-img'>" + inner + "</div>");
            // The upload area is identical for every instance: a file input accepting .png, .jpeg
            // and .jpg, an upper icon panel, and a lower panel whose icon carries the picture-del
            // class.
            output.Content.AppendHtml(@"<div class='picture-upload'>
                                            <input type='file' class='picture-input' accept='.png,.jpeg,.jpg' />
                                            <div class='picture-top'>
                                                <svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' version='1.1' viewBox='0 0 172 172' style=fill:#ffffff;>
                                                <path d='M0,172v-172h172v172z' fill='none'/>
                                                <g>
                                                    <path d='M143.33333,43h-57.33333l-14.33333,-14.33333h-43c-7.88333,0 -14.33333,6.45 -14.33333,14.33333v86c0,7.88333 6.45,14.33333 14.33333,14.33333h114.66667c7.88333,0 14.33333,-6.45 14.33333,-14.33333v-71.66667c0,-7.88333 -6.45,-14.33333 -14.33333,-14.33333z'/>
                                                </g>
                                                </svg>
                                            </div>
                                            <div class='picture-bottom'>
                                                <svg xmlns='http://www.w3.org/2000/svg' xmlns:xlink='http://www.w3.org/1999/xlink' version='1.1' x='0px' y='0px' viewBox='0 0 172 172' style='width: 16px;' xml:space='preserve' class='picture-del'>
                                                    <g>
                                                        <path fill='none' d='M0,172V0h172v172H0z'></path >
                                                        <path class='st1' d='M77.8,21.5L71,28.3H43.8v13.6h95.1V28.3h-27.2l-6.8-6.8H77.8z M50.6,48.7v88.3c0,7.5,6.1,13.6,13.6,13.6h54.3    c7.5,0,13.6-6.1,13.6-13.6V48.7H50.6z M71,69h13.6v61.1H71V69z M98.2,69h13.6v61.1H98.2V69z'></path>
	                                                </g>
                                                </svg>
                                            </div>
                                        </div>
                                       ");
        }
    }
}
