/*
 * Holds one product review. Only UserName, UserEmail and ReviewText carry validators, all in the
 * Refer rule set, so ids, product, user and date are never checked by it. The limits match those
 * on consultations, with review text capped at 300 characters.
 */
namespace Lanvoza.Comments.Components
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    /// <summary>
    /// 商品评论（Lanvoza_ProductReviews）；前台发表时按规则集 "Refer" 验证
    /// </summary>
    public class ProductReviewInfo
    {
        public long ReviewId { get; set; }

        public int ProductId { get; set; }

        public int UserId { get; set; }

        [StringLengthValidator(1, 50, Ruleset = "Refer", MessageTemplate = "用户昵称不能为空，长度限制在50个字符以内")]
        public string UserName { get; set; }

        [RegexValidator("^([a-zA-Z\\.0-9_-])+@([a-zA-Z0-9_-])+((\\.[a-zA-Z0-9_-]{2,4}){1,2})$", Ruleset = "Refer", MessageTemplate = "邮箱格式不正确")]
        [StringLengthValidator(1, 256, Ruleset = "Refer", MessageTemplate = "邮箱不能为空，长度限制在256个字符以内")]
        public string UserEmail { get; set; }

        [StringLengthValidator(1, 300, Ruleset = "Refer", MessageTemplate = "评论内容不能为空，长度限制在300个字符以内")]
        public string ReviewText { get; set; }

        public DateTime ReviewDate { get; set; }
    }
}
