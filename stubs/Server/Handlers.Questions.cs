// Stand-in for the app server's question-and-answer actions (问答): the newest questions, a question with its answers and
// replies, answering and replying, accepting an answer, adding to the reward, deleting a question, my questions and my answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace StandIn
{
    public sealed partial class StandInServer
    {
        /// <summary>Interlocutioncomment values of the coin message (portal 78) for questions.</summary>
        const int CoinAddReward = 2;
        const int CoinDeleteQuestion = 3;

        const int QuestionPageSize = 20;
        const int AnswerPageSize = 10;

        Question QuestionById(int id)
        {
            return Data.Questions.Find(q => q.Id == id);
        }

        /// <summary>The user a comment answers in 问答: the writer of the comment replied to, else the asker or the answer's writer.</summary>
        User UpUser(Comment c)
        {
            if (c.UpUserId != 0)
            {
                return Data.UserById(c.UpUserId);
            }
            if (c.Type == ServerData.ContentInterlocution)
            {
                return Data.UserById(QuestionById(c.ContentId)?.UserId ?? 0);
            }
            Answer answer = c.Type == ServerData.ContentAnswer ? Data.Questions.SelectMany(q => q.Answers).FirstOrDefault(a => a.Id == c.ContentId) : null;
            return answer == null ? null : Data.UserById(answer.UserId);
        }

        /// <summary>The answers to a question its asker has not seen.</summary>
        static int NewAnswers(Question q)
        {
            return q.Answers.Count(a => a.ReplyTo == 0) - q.SeenAnswers;
        }

        /// <summary>The replies to an answer its writer has not seen.</summary>
        static int NewReplies(Question q, Answer a)
        {
            return q.Answers.Count(x => x.ReplyTo == a.Id) - a.SeenReplies;
        }

        /// <summary>Questions, newest first; id is the last one the client has (0 = first page).</summary>
        JsonNode NewQuestions(Request r)
        {
            return NewQuestionList(r, r.Int("id"), r.Int("num", QuestionPageSize));
        }

        JsonObject NewQuestionList(Request r, int cursor, int num)
        {
            bool more;
            List<Question> page = Page(Data.Questions.OrderBy(q => q.MinutesAgo).ThenByDescending(q => q.Id), q => q.Id, cursor, num, out more);
            JsonObject msg = Msg(81);
            msg["list"] = Items(page, q => QuestionItem(r, q));
            msg["hasmore"] = more;
            msg["upordown"] = cursor == 0;
            return msg;
        }

        /// <summary>
        /// A question (qid, or from a post's link the question of answer id) with its answers and replies, newest first; id is
        /// the last one the client has (0 = first page). Its first page marks them seen by the asker and the answerers.
        /// </summary>
        JsonNode QuestionPage(Request r)
        {
            bool fromLink = r.Bool("isanswer");
            int qid = r.Int("qid");
            Question q = qid != 0 ? QuestionById(qid) : Data.Questions.Find(x => x.Answers.Any(a => a.Id == r.Int("id")));
            if (q == null)
            {
                return Common(ResultCode.OperateFailed);
            }
            int cursor = fromLink ? 0 : r.Int("id");
            if (cursor == 0 && r.User != null)
            {
                if (q.UserId == r.User.Id)
                {
                    q.SeenAnswers = q.Answers.Count(a => a.ReplyTo == 0);
                }
                foreach (Answer mine in q.Answers.Where(a => a.UserId == r.User.Id))
                {
                    mine.SeenReplies = q.Answers.Count(a => a.ReplyTo == mine.Id);
                }
            }
            return QuestionMessage(r, q, cursor, r.Int("num", AnswerPageSize));
        }

        JsonObject QuestionMessage(Request r, Question q, int cursor, int num)
        {
            bool more;
            List<Answer> page = Page(q.Answers.OrderBy(a => a.MinutesAgo).ThenByDescending(a => a.Id), a => a.Id, cursor, num, out more);
            JsonObject msg = Msg(82);
            msg["rq"] = QuestionItem(r, q);
            msg["list"] = Items(page, a => AnswerItem(r, q, a));
            msg["qid"] = q.Id;
            msg["hasmore"] = more;
            return msg;
        }

        /// <summary>An answer or reply (EAnswerInfo); a reply's myself: it answers the requesting user.</summary>
        JsonObject AnswerItem(Request r, Question q, Answer a)
        {
            User author = Data.UserById(a.UserId) ?? new User { Name = string.Empty };
            Answer to = q.Answers.Find(x => x.Id == a.ReplyTo);
            User toUser = to == null ? null : Data.UserById(to.UserId);
            return new JsonObject
            {
                ["qid"] = q.Id,
                ["id"] = a.Id,
                ["uid"] = author.Id,
                ["username"] = author.Name,
                ["isdav"] = author.Dl > 0,
                ["url"] = r.Url(author.Avatar),
                ["image"] = author.Image,
                ["point"] = r.User != null && Data.LikedBy(ServerData.ContentAnswer, a.Id).Contains(r.User.Id),
                ["pointnum"] = Data.LikeCount(ServerData.ContentAnswer, a.Id),
                ["isanswer"] = a.ReplyTo == 0,
                ["toname"] = toUser?.Name ?? string.Empty,
                ["time"] = Millis(a.MinutesAgo),
                ["content"] = a.Content,
                ["adopt"] = q.AcceptedAnswerId == a.Id,
                ["myself"] = r.User != null && toUser != null && toUser.Id == r.User.Id,
                ["type"] = ServerData.ContentAnswer,
                ["dl"] = author.Dl,
                ["newimage"] = HeadImage(r, author),
                ["ar"] = author.Ar,
                ["comnum"] = Data.CommentsOn(ServerData.ContentAnswer, a.Id).Count,
                ["force"] = author.Force,
                ["old"] = author.RegisterDays,
                ["renzheng"] = author.Renzheng,
            };
        }

        /// <summary>
        /// The logged-in user's answer to question qid (aid 0) or reply to its answer aid; the answer count, then the question's
        /// first page so the new row shows.
        /// </summary>
        JsonNode WriteAnswer(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Question q = QuestionById(r.Int("qid"));
            int replyTo = r.Int("aid");
            string content = Uri.UnescapeDataString(r.Str("content")).Trim();
            if (q == null || content.Length == 0 || (replyTo != 0 && !q.Answers.Any(a => a.Id == replyTo && a.ReplyTo == 0)))
            {
                return Common(ResultCode.OperateFailed);
            }
            q.Answers.Add(new Answer
            {
                Id = Data.Questions.SelectMany(x => x.Answers).Select(a => a.Id).DefaultIfEmpty(0).Max() + 1,
                UserId = r.User.Id,
                Content = content,
                MinutesAgo = MinutesAgoNow(),
                ReplyTo = replyTo,
            });
            JsonObject done = Msg(92);
            done["qid"] = q.Id;
            done["num"] = q.Answers.Count(a => a.ReplyTo == 0);
            return new JsonArray { done, QuestionMessage(r, q, 0, AnswerPageSize) };
        }

        /// <summary>The asker accepts an answer of an open question; its reward goes to the answerer's coins.</summary>
        JsonNode AcceptAnswer(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Question q = QuestionById(r.Int("qid"));
            Answer answer = q?.Answers.Find(a => a.Id == r.Int("aid") && a.ReplyTo == 0);
            User answerer = answer == null ? null : Data.UserById(answer.UserId);
            if (answerer == null || q.UserId != r.User.Id || q.AcceptedAnswerId != 0)
            {
                return Common(ResultCode.OperateFailed);
            }
            q.AcceptedAnswerId = answer.Id;
            if (q.Reward > 0)
            {
                ChangeCoins(answerer, q.Reward, "回答被采纳", q.Content);
            }
            JsonObject msg = Msg(84);
            msg["qid"] = q.Id;
            msg["aid"] = answer.Id;
            return msg;
        }

        /// <summary>The asker adds num of their coins to the reward of an open question.</summary>
        JsonNode AddReward(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Question q = QuestionById(r.Int("qid"));
            int num = r.Int("num");
            if (q == null || q.UserId != r.User.Id || q.AcceptedAnswerId != 0 || num < 0)
            {
                return Common(ResultCode.OperateFailed);
            }
            if (num > r.User.Coins)
            {
                return Common(ResultCode.CoinNotEnough);
            }
            if (num > 0)
            {
                ChangeCoins(r.User, -num, "追加悬赏", q.Content);
                q.Reward += num;
            }
            return CoinMessage(r.User, CoinAddReward, num, string.Empty);
        }

        /// <summary>The asker deletes a question: the first pages of the lists it was in, then the coin message that closes it.</summary>
        JsonNode DeleteQuestion(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            Question q = QuestionById(r.Int("qid"));
            if (q == null || q.UserId != r.User.Id)
            {
                return Common(ResultCode.OperateFailed);
            }
            Data.Questions.Remove(q);
            return new JsonArray
            {
                NewQuestionList(r, 0, QuestionPageSize),
                HotQuestionList(r, 0, QuestionPageSize),
                MyQuestionList(r, 0, QuestionPageSize),
                CoinMessage(r.User, CoinDeleteQuestion, 0, string.Empty),
            };
        }

        /// <summary>The user's questions, newest first, new while they have answers the asker has not seen; id pages on.</summary>
        JsonNode MyQuestions(Request r)
        {
            return r.User == null ? Common(ResultCode.Unlogin) : MyQuestionList(r, r.Int("id"), r.Int("num", QuestionPageSize));
        }

        JsonObject MyQuestionList(Request r, int cursor, int num)
        {
            bool more;
            List<Question> page = Page(Data.Questions.Where(q => q.UserId == r.User.Id).OrderBy(q => q.MinutesAgo).ThenByDescending(q => q.Id),
                q => q.Id, cursor, num, out more);
            JsonObject msg = Msg(79);
            msg["list"] = Items(page, q =>
            {
                JsonObject item = QuestionItem(r, q);
                item["hasnew"] = NewAnswers(q) > 0;
                return item;
            });
            msg["hasmore"] = more;
            msg["upordown"] = cursor == 0;
            return msg;
        }

        /// <summary>
        /// The questions the user answered, by their answer, newest first: accepted or not, and the replies to it not yet seen;
        /// aid is the last answer the client has (0 = first page).
        /// </summary>
        JsonNode MyAnswers(Request r)
        {
            if (r.User == null)
            {
                return Common(ResultCode.Unlogin);
            }
            var mine = Data.Questions
                .SelectMany(q => q.Answers.Where(a => a.ReplyTo == 0 && a.UserId == r.User.Id).Select(a => new { Question = q, Answer = a }))
                .OrderBy(x => x.Answer.MinutesAgo).ThenByDescending(x => x.Answer.Id);
            int cursor = r.Int("aid");
            bool more;
            var page = Page(mine, x => x.Answer.Id, cursor, r.Int("num", 15), out more);
            JsonObject msg = Msg(80);
            msg["list"] = Items(page, x =>
            {
                int fresh = NewReplies(x.Question, x.Answer);
                JsonObject item = QuestionItem(r, x.Question);
                item["aid"] = x.Answer.Id;
                item["isanswer"] = x.Question.AcceptedAnswerId == x.Answer.Id;
                item["time"] = Millis(x.Answer.MinutesAgo);
                item["hasnew"] = fresh > 0;
                item["reply"] = fresh;
                return item;
            });
            msg["hasmore"] = more;
            msg["upordown"] = cursor == 0;
            return msg;
        }
    }
}
