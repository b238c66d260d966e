/*
 * Holds the fields of one related video, set through its property setters, and turns them into a
 * VideoModel. Some fields have getters and some only setters. ImageUrl is worked out from the
 * stored image address each time it is read. AsVideo copies the raw address instead.
 */
using pridelix.Helpers.Extensions;
using System;
using System.Collections.Generic;

namespace pridelix.Models.Videos
{
    public class AuthorInfoModel
    {
        string _nickname;
        string _emailAddress;
        public string Nickname { set => _nickname = value; }
        public string Email { set => _emailAddress = value; }
    }

    public class AuthorVideoModel
    {
        string _name;
        string _emailAddress;
        public string Name { set => _name = value; }
        public string Email { set => _emailAddress = value; }
    }

    public class RelatedVideoModel
    {
        string _id;
        string _title;
        string _date;
        AuthorVideoModel _author;
        string _imageUrl;
        string _description;
        string _excerpt;
        string _embed;
        string _link;
        List<string> _tags;

        public string Id { get => _id; set => _id = value; }
        public string Title { get => _title; set => _title = value; }
        public string Date { get => _date; set => _date = value; }
        public AuthorVideoModel Author { set => _author = value; }
        public string ImgUrl { get => _imageUrl; set => _imageUrl = value; }
        public string Description { get => _description; set => _description = value; }
        public string Excerpt { set => _excerpt = value; }
        public string Embed { get => _embed; set => _embed = value; }
        public string Link { get => _link; set => _link = value; }
        public List<string> Tags { set => _tags = value; }

        /// <summary>
        /// Computed from _imageUrl through ExchangeWithImageVariation on every read, so it follows
        /// later changes made through ImgUrl.
        /// </summary>
        public string ImageUrl => _imageUrl.ExchangeWithImageVariation();
        public AuthorInfoModel AuthorInfo { get; }
        public DateTime DateFormated { get; }

        /// <summary>
        /// Title fills both Title and ShortTitle, and the image address goes over raw rather than
        /// through ImageUrl. Author, excerpt and tags are not carried over.
        /// </summary>
        public VideoModel AsVideo() => new VideoModel
        {
            EntryId = _id,
            Origdate = _date,
            Title = _title,
            ShortTitle = _title,
            Description = _description,
            Embedcode = _embed,
            Link = _link,
            ImageUrl = _imageUrl,
        };
    }
}
