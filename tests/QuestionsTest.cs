/*
 * Drives the app's question-and-answer screens through AppRun text commands ("tap", "drag",
 * "type", "page", "link", "back", "show") against an in-process server whose ServerData each test
 * seeds, reads and changes. Each test builds a fresh AppRun, sometimes with a callback that edits
 * the data before the run starts, navigates by tapping named handlers, and checks the "show" dump
 * with the Show helpers (Labels, View, Label, Count). The expected values come from the same
 * ServerData. The helpers Newest, Asked, Answerer and Accepted pick questions and users, and
 * 1-based "#n" row names are derived from list positions. Direct data changes made after a run
 * starts sit inside lock(data).
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using Xunit;
using static E.Tests.Show;

namespace E.Tests
{
    /// <summary>问答: the question lists, a question with its answers, answer and reply, accept, add reward, delete, my questions and answers.</summary>
    public class QuestionsTest
    {
        /// <summary>
        /// Sorts by MinutesAgo ascending, so the most recent question comes first, and breaks ties
        /// by the higher Id. For example, a question with MinutesAgo -1 sorts ahead of every
        /// question at 0 or more. The tests treat this as the row order of the newest-questions
        /// list.
        /// </summary>
        static List<Question> Newest(ServerData data)
        {
            return data.Questions.OrderBy(q => q.MinutesAgo).ThenByDescending(q => q.Id).ToList();
        }

        /// <summary>动态 → 问答: the newest questions.</summary>
        static string OpenQuestions(AppRun run)
        {
            // The first tap opens the message tab and the second opens its question list, so the
            // tap order matters.
            run.Run("tap UIViewMainTag.OnMessageClickHandler");
            run.Run("tap UIViewDongtaiIndexPanel.OnInterlocutionClickHandler");
            return run.Run("show");
        }

        /// <summary>Opens the question from the newest questions list (logged in as the user when given).</summary>
        static string OpenQuestion(AppRun run, int qid, User user = null)
        {
            if (user != null)
            {
                // Logs in before navigating so the question page is loaded for that user;
                // otherwise the run stays as it is.
                run.Login(user);
            }
            OpenQuestions(run);
            // FindIndex is 0-based and rows are 1-based, hence the +1. If qid is not in the data,
            // FindIndex returns -1 and the tap targets "#0".
            int row = Newest(run.Server.Data).FindIndex(q => q.Id == qid) + 1;
            run.Run("tap UIViewItemNewQuestionList#" + row + ".OnClickButtonHandler");
            return run.Run("show");
        }

        /// <summary>The first open question with answers.</summary>
        static Question Asked(ServerData data)
        {
            // First throws when no question has an answer but none accepted, so tests using this
            // need such a question in the seed data.
            return data.Questions.First(q => q.AcceptedAnswerId == 0 && q.Answers.Count > 0);
        }

        /// <summary>The first user who may answer (慧答).</summary>
        static User Answerer(ServerData data)
        {
            // Like Asked, this throws when no user has the Answerer flag.
            return data.Users.First(u => u.Answerer);
        }

        [Fact]
        public void ListsShowNewestAndHotQuestionsAndARowOpensItsQuestion()
        {
            // Seeds 15 extra questions with MinutesAgo 9001 to 9015 and Ids 6901 to 6915, so they
            // sort after all others. This pushes the list beyond the 20 rows of the first page.
            using (AppRun run = new AppRun(data => data.Questions.AddRange(Enumerable.Range(1, 15).Select(i => new Question { Id = 6900 + i, UserId = AppRun.Newcomer(data).Id, Content = "旧提问" + i, MinutesAgo = 9000 + i }))))
            {
                ServerData data = run.Server.Data;
                string screen = OpenQuestions(run);
                List<Question> newest = Newest(data);
                // Only the first 20 questions are expected on screen, so the row count checks the
                // page size as well as the order.
                Assert.Equal(newest.Take(20).Select(q => data.UserById(q.UserId).Name), Labels(screen, "UIViewItemNewQuestionList", "userName"));
                Assert.Equal(newest.Take(20).Select(q => q.Reward.ToString()), Labels(screen, "UIViewItemNewQuestionList", "price"));
                lock (data)
                {
                    // Id 6900 with MinutesAgo -1 makes this question the newest. It is added under
                    // the lock because the running server reads the same data.
                    data.Questions.Add(new Question { Id = 6900, UserId = AppRun.Newcomer(data).Id, Content = "刚提的问题", Reward = 5, MinutesAgo = -1 });
                }
                // Dragging down reloads the list, and the inserted question must then be row 0.
                // Its reward 5 appears inside the content label's prefix.
                run.Run("drag UIViewInterlocutionPanel.ScrollView down");
                Assert.Equal("[00000000]空.5[4f4f4fff]刚提的问题", Labels(run.Run("show"), "UIViewItemNewQuestionList", "content")[0]);
                run.Run("drag UIViewInterlocutionPanel.ScrollView up");
                // Dragging up loads the next page. newest was computed before the insert, so
                // newest[20] is the 21st question of that earlier order. The check only needs that
                // content somewhere in the dump, after escaped "\n" sequences are stripped so
                // multi-line content still matches.
                Assert.Contains("[4f4f4fff]" + newest[20].Content + "\"", run.Run("show").Replace("\\n", string.Empty));
                run.Run("drag UIViewInterlocutionPanel.ScrollView down");
                // Uses screen, the dump taken before the drags, so the row index from the original
                // newest list still matches.
                Question answered = newest.First(q => q.AcceptedAnswerId != 0);
                Answer best = answered.Answers.Single(a => a.Id == answered.AcceptedAnswerId);
                string row = View(screen, "UIViewItemNewQuestionList#" + (newest.IndexOf(answered) + 1));
                Assert.Contains("  finish Transform", row);
                Assert.Contains("[838383ff]" + data.UserById(best.UserId).Name + "：", row);
                // The comment count on the row counts only top-level answers (ReplyTo == 0), not
                // replies.
                Assert.Contains(Label("CommentLabel", answered.Answers.Count(a => a.ReplyTo == 0)), row);

                run.Run("tap UIViewInterlocutionPanel.OnClickHotAnswerHandler");
                screen = run.Run("show");
                // The hot tab is expected to keep the Newest order, filtered to Hot questions.
                List<Question> hot = newest.Where(q => q.Hot).ToList();
                Assert.Equal(hot.Select(q => data.UserById(q.UserId).Name), Labels(screen, "UIViewItemNewQuestionList", "userName"));
                // A hot question with no accepted answer must not show an AnswerContent block.
                Assert.DoesNotContain("AnswerContent", View(screen, "UIViewItemNewQuestionList#" + (hot.FindIndex(q => q.AcceptedAnswerId == 0) + 1)));

                // Row "#2" is the second hot row, which is hot[1] in the 0-based list.
                run.Run("tap UIViewItemNewQuestionList#2.OnShareClickClick");
                Assert.Contains("ShareSheet content=\"" + hot[1].Content + "\"", run.Run("show"));
                run.Run("tap UIViewItemNewQuestionList#2.OnClickUserHandler");
                Assert.Contains(Label("NameLabel", data.UserById(hot[1].UserId).Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
                // Returns from the user page to the hot list so row 2 can be tapped again.
                run.Run("back");
                run.Run("tap UIViewItemNewQuestionList#2.OnClickButtonHandler");
                screen = run.Run("show");
                Assert.Contains(Label("topname", data.UserById(hot[1].UserId).Name + "的提问"), screen);
                Assert.Contains(Label("askContent", "[00000000]周" + hot[1].Reward + "[4f4f4fff]" + hot[1].Content), screen);

                run.Run("tap UIViewInterlocutionArticle.OnReturnEvent");
                run.Run("tap UIViewInterlocutionPanel.OnWriteAnswerHandler");
                // Still not logged in, so writing an answer from the list must show the login
                // prompt.
                Assert.Contains(NotLoggedIn, run.Run("show"));
            }
        }

        [Fact]
        public void HomeHotQuestionRotatesOnRefreshAndOpensAndItsButtonListsTheHotQuestions()
        {
            using (AppRun run = new AppRun())
            {
                List<Question> hot = Newest(run.Server.Data).Where(q => q.Hot).ToList();
                // Each refresh of the home panel is expected to move to the next hot question in
                // Newest order. Three rounds check the rotation.
                foreach (Question q in hot.Take(3))
                {
                    // The home card has an answerContent block exactly when its question has an
                    // accepted answer.
                    Assert.Equal(q.AcceptedAnswerId != 0, View(run.Run("show"), "UIViewMarketIndexPanel#1").Contains("answerContent"));
                    run.Run("tap UIViewMarketIndexPanel.indexHotAnswer.OnClickButtonHandler");
                    Assert.Contains(Label("askContent", "[00000000]周" + q.Reward + "[4f4f4fff]" + q.Content), run.Run("show"));
                    // Returns to the home panel before refreshing; the refresh sets up the next
                    // iteration's question.
                    run.Run("tap UIViewInterlocutionArticle.OnReturnEvent");
                    run.Run("tap UIViewMarketIndexPanel.OnRefreshClickHandler");
                }

                run.Run("tap UIViewMarketIndexPanel.OnClickInterlocutionHandler");
                Assert.Equal(hot.Select(q => run.Server.Data.UserById(q.UserId).Name), Labels(run.Run("show"), "UIViewItemNewQuestionList", "userName"));
            }
        }

        [Fact]
        public void QuestionSharesAndOpensItsAskerAndTheUserNamedInIt()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // Picks a question whose content links a user with a [url=digits] tag. The regex
                // captures the digits as that user's Id.
                Question q = data.Questions.First(x => x.Content.Contains("[url="));
                User named = data.UserById(int.Parse(Regex.Match(q.Content, @"\[url=(\d+)\]").Groups[1].Value));
                OpenQuestion(run, q.Id);
                run.Run("tap UIViewInterlocutionArticle.OnShareClick");
                Assert.Contains("ShareSheet content=\"" + q.Content + "\"", run.Run("show"));
                // The share sheet carries the asker's name as the title and a page URL built from
                // the server's BaseUrl and the question Id.
                Assert.Contains("title=\"" + data.UserById(q.UserId).Name + "\" type=\"2\" url=\"" + run.Server.BaseUrl + "/hw.html?id=" + q.Id + "\"", run.Run("show"));

                // Follows the link inside the question text, which must open the linked user's
                // page, not the asker's.
                run.Run("link UIViewInterlocutionArticle.askContent 1 OnOpenContentUrlUser");
                Assert.Contains(Label("NameLabel", named.Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
                run.Run("back");
                run.Run("tap UIViewInterlocutionArticle.OnClickUserHandler");
                Assert.Contains(Label("NameLabel", data.UserById(q.UserId).Name), View(run.Run("show"), "UIViewOtherUserInfo#1"));
            }
        }

        [Fact]
        public void QuestionShowsItsAnswersAndRepliesNewestFirstAndMoreAnswersShowsTheNextPage()
        {
            // Adds 10 answers with MinutesAgo 1 to 10 and Ids 7901 to 7910 to the first question
            // that has a reply. This gives the question more answers than one page holds, so the
            // "more" button appears.
            using (AppRun run = new AppRun(d => d.Questions.First(x => x.Answers.Any(a => a.ReplyTo != 0)).Answers.AddRange(Enumerable.Range(1, 10).Select(i =>
                new Answer { Id = 7900 + i, UserId = Answerer(d).Id, Content = "补充" + i, MinutesAgo = i }))))
            {
                ServerData data = run.Server.Data;
                Question q = data.Questions.First(x => x.Answers.Any(a => a.ReplyTo != 0));
                string screen = OpenQuestion(run, q.Id);
                Assert.Contains(Label("askPrice", q.Reward), screen);
                Assert.Contains(Label("AskName", data.UserById(q.UserId).Name), screen);
                // The answer count label counts only top-level answers, although the list below
                // also shows replies.
                Assert.Contains(Label("answerNum", q.Answers.Count(a => a.ReplyTo == 0) + "条慧答"), screen);
                // Display order is oldest MinutesAgo value first, that is, newest first. OrderBy
                // is stable, so ties keep their data order.
                List<Answer> rows = q.Answers.OrderBy(a => a.MinutesAgo).ToList();
                // Only the first 10 rows are expected before "more" is tapped.
                Assert.Equal(rows.Take(10).Select(a => data.UserById(a.UserId).Name), Labels(screen, "UIViewOtherUserAnswerList", "userName"));
                Assert.Contains("  AnswerMore Transform", screen);

                run.Run("tap UIViewInterlocutionArticle.OnClickMoreAnswer");
                screen = run.Run("show");
                Assert.DoesNotContain("  AnswerMore Transform", screen);
                // After "more", every answer and reply is listed and the button is gone.
                Assert.Equal(rows.Select(a => data.UserById(a.UserId).Name), Labels(screen, "UIViewOtherUserAnswerList", "userName"));
                Answer reply = rows.First(a => a.ReplyTo != 0);
                // A reply names the writer of the answer it points to through ReplyTo, not the
                // question's asker.
                string to = data.UserById(q.Answers.Single(a => a.Id == reply.ReplyTo).UserId).Name;
                Assert.Equal("[aeaeaeff]回复" + to + ":[4f4f4fff]" + reply.Content, Labels(screen, "UIViewOtherUserAnswerList", "content")[rows.IndexOf(reply)]);
            }
        }

        [Fact]
        public void AnswerCommentsOpenWithAReplyBehindLoginAndFold()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // Starts from the first comment on any answer and walks back to its question and
                // answer, so the answer is known to have comments.
                Comment first = data.Comments.First(c => c.Type == ServerData.ContentAnswer);
                Question q = data.Questions.First(x => x.Answers.Any(a => a.Id == first.ContentId));
                Answer answer = q.Answers.Single(a => a.Id == first.ContentId);
                List<Comment> comments = data.CommentsOn(ServerData.ContentAnswer, answer.Id);
                // Row number of the answer in the question page's display order, found the same
                // way as in the list test.
                string row = "UIViewOtherUserAnswerList#" + (q.Answers.OrderBy(a => a.MinutesAgo).ToList().IndexOf(answer) + 1);
                Assert.Contains(Label("TaolunNum", "讨论" + comments.Count), View(OpenQuestion(run, q.Id), row));
                run.Run("tap " + row + ".OnTaoLunClickHandler");
                string writer = data.UserById(answer.UserId).Name;
                // Each comment label names the answer's writer. Only the first comments.Count rows
                // are compared.
                Assert.Equal(comments.Select(c => "[aeaeaeff]评论" + writer + ":[4f4f4fff]" + c.Content), Labels(run.Run("show"), "UIViewItemAskCommentList", "ContentLabel").Take(comments.Count));
                run.Run("tap UIViewItemAskCommentList#1.OnReplyClickHandler");
                // Replying to a comment while logged out shows the login prompt.
                Assert.Contains(NotLoggedIn, run.Run("show"));

                run.Login(Answerer(data));
                OpenQuestion(run, q.Id);
                run.Run("tap " + row + ".OnTaoLunClickHandler");
                run.Run("tap UIViewItemAskCommentList#1.OnReplyClickHandler");
                // "page sendcomment" plays the comment page posting the text. The list is then
                // reopened to fetch it from the server.
                run.Run("page sendcomment comment=再等等");
                run.Run("tap " + row + ".OnTaoLunClickHandler");
                // The new reply comes first and names the writer of the comment it answers,
                // comments[0].
                Assert.Equal("[aeaeaeff]评论" + data.UserById(comments[0].UserId).Name + ":[4f4f4fff]再等等", Labels(run.Run("show"), "UIViewItemAskCommentList", "ContentLabel")[0]);
                run.Run("tap UIViewItemAskCommentList#1.OnUpCommentClickHandler");
                // Folding the answer comments returns to the question's own comments, whose count
                // comes from the ContentInterlocution type.
                Assert.Equal(data.CommentsOn(ServerData.ContentInterlocution, q.Id).Count, Count(run.Run("show"), "UIViewItemAskCommentList"));
            }
        }

        [Fact]
        public void LikingTheQuestionShowsTheServersCountAndState()
        {
            using (AppRun run = new AppRun())
            {
                Question q = Asked(run.Server.Data);
                run.Login(Answerer(run.Server.Data));
                OpenQuestions(run);
                // The row is found by the question's position in Newest, as the list shows it.
                string row = "UIViewItemNewQuestionList#" + (Newest(run.Server.Data).IndexOf(q) + 1);
                run.Run("tap " + row + ".OnLikeClickHandler");
                // After liking, the row must show the unlike control and a count one above
                // q.Likes.
                Assert.Contains("  unlike GameObject\n" + Label("LikeLabel", q.Likes + 1), View(run.Run("show"), row));
                run.Run("tap " + row + ".OnClickButtonHandler");
                string screen = run.Run("show");
                Assert.Contains(Label("LikeNum", q.Likes + 1), screen);
                Assert.Contains(Label("BottomLikeNum", "已赞"), screen);
                // Unliking on the question page must bring the count back to q.Likes and the
                // bottom label back to its unliked text.
                run.Run("tap UIViewInterlocutionArticle.OnUnLikeClickHandler");
                screen = run.Run("show");
                Assert.Contains(Label("LikeNum", q.Likes), screen);
                Assert.Contains(Label("BottomLikeNum", "点赞"), screen);
            }
        }

        [Fact]
        public void CommentingOnAQuestionNeedsLoginAndThePulledListShowsIt()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                Question q = Asked(data);
                // The comment count is read before posting so the label can be checked against
                // count + 1.
                int count = data.CommentsOn(ServerData.ContentInterlocution, q.Id).Count;
                OpenQuestion(run, q.Id);
                run.Run("tap UIViewInterlocutionArticle.OnCommentClickHandler");
                Assert.Contains(NotLoggedIn, run.Run("show"));

                OpenQuestion(run, q.Id, Answerer(data));
                run.Run("tap UIViewInterlocutionArticle.OnCommentClickHandler");
                // Logged in, commenting opens a web page whose URL carries the question Id as
                // orderid.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/comm_a.html?orderid=" + q.Id + "&type=6\"", run.Run("show"));
                run.Run("page sendcomment comment=先观望");
                // Dragging down reloads the question page so the new comment and count are
                // fetched.
                run.Run("drag UIViewInterlocutionArticle.ScrollView down");
                string screen = run.Run("show");
                Assert.Contains(Label("commentNum", count + 1 + "条评论"), screen);
                // A comment on the question names the asker after the comment marker.
                Assert.Contains(Label("ContentLabel", "[aeaeaeff]评论" + data.UserById(q.UserId).Name + ":[4f4f4fff]先观望"), screen);
            }
        }

        [Fact]
        public void AnswerAndReplyCloseThePanelAndShowWithTheCount()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // Picks an open question not asked by the answerer, so that user can answer it.
                Question q = data.Questions.First(x => x.AcceptedAnswerId == 0 && x.UserId != Answerer(data).Id);
                int answers = q.Answers.Count(a => a.ReplyTo == 0);
                OpenQuestion(run, q.Id, Answerer(data));
                run.Run("tap UIViewInterlocutionArticle.OnWriteAnswerClickHandler");
                // The answer panel shows the question's reward in its publish label.
                Assert.Contains(Label("publish", "悬赏" + q.Reward + "红币"), run.Run("show"));
                run.Run("type UIViewAddAnswerPanel.CommentInput 可以长期持有");
                run.Run("tap UIViewAddAnswerPanel.SendQuestionOrAnswer");
                string screen = run.Run("show");
                // Sending must close the panel, raise the top-level count by one and put the new
                // answer in the top row.
                Assert.DoesNotContain("UIViewAddAnswerPanel", screen);
                Assert.Contains(Label("answerNum", answers + 1 + "条慧答"), screen);
                Assert.Equal("[4f4f4fff]可以长期持有", Labels(screen, "UIViewOtherUserAnswerList", "content")[0]);
                lock (data)
                {
                    // The server is expected to append the answer at the end of Answers with
                    // ReplyTo 0. The lock guards the read of a list the server changed.
                    Assert.Equal(("可以长期持有", Answerer(data).Id, 0), q.Answers.Select(a => (a.Content, a.UserId, a.ReplyTo)).Last());
                }
            }
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                Question q = Asked(data);
                // The asker opens the question so the row's reply handler is available.
                OpenQuestion(run, q.Id, data.UserById(q.UserId));
                List<Answer> rows = q.Answers.OrderBy(a => a.MinutesAgo).ToList();
                // The first top-level answer in display order, so its row index matches what the
                // reply button targets.
                Answer answer = rows.First(a => a.ReplyTo == 0);
                run.Run("tap UIViewOtherUserAnswerList#" + (rows.IndexOf(answer) + 1) + ".OnClickHuiFuHandler");
                run.Run("type UIViewAddAnswerPanel.CommentInput 谢谢");
                run.Run("tap UIViewAddAnswerPanel.SendQuestionOrAnswer");
                string screen = run.Run("show");
                // The asker's own reply is shown under "我" rather than the asker's name, and first
                // in the list.
                Assert.Equal("我", Labels(screen, "UIViewOtherUserAnswerList", "userName")[0]);
                Assert.Equal("[aeaeaeff]回复" + data.UserById(answer.UserId).Name + ":[4f4f4fff]谢谢", Labels(screen, "UIViewOtherUserAnswerList", "content")[0]);
            }
        }

        [Fact]
        public void AnswerPanelRefusesEmptyTextAndSendingTooOften()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // Same choice as the answer test: an open question the answerer did not ask.
                Question q = data.Questions.First(x => x.AcceptedAnswerId == 0 && x.UserId != Answerer(data).Id);
                int count = q.Answers.Count;
                OpenQuestion(run, q.Id, Answerer(data));
                run.Run("tap UIViewInterlocutionArticle.OnWriteAnswerClickHandler");
                // Sending with no text must show the empty-content tip, which is closed before the
                // next step.
                run.Run("tap UIViewAddAnswerPanel.SendQuestionOrAnswer");
                Assert.Contains(Label("TipsLabel", "内容不能为空"), run.Run("show"));
                run.Run("tap UIViewCommonTips.OnSureClick");

                lock (run.Server.Data)
                {
                    // Removing the question from the server makes the next send fail, so the
                    // failure tip can be checked.
                    run.Server.Data.Questions.Remove(q);
                }
                run.Run("type UIViewAddAnswerPanel.CommentInput 第一条");
                run.Run("tap UIViewAddAnswerPanel.SendQuestionOrAnswer");
                Assert.Contains(Label("TipsLabel", "操作失败,请稍后再试"), run.Run("show"));
                // A second send right after the failed one must show the too-often tip instead of
                // retrying.
                run.Run("tap UIViewAddAnswerPanel.SendQuestionOrAnswer");
                Assert.Contains(Label("TipsLabel", "发送过于频繁，请稍后再试！"), run.Run("show"));
                // q was removed from Questions but is still referenced here, so its answer count
                // can be checked; it must not have grown.
                Assert.Equal(count, q.Answers.Count);
            }
        }

        [Fact]
        public void AcceptingMarksTheAnswerAndMovesTheRewardToTheAnswerer()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                Question q = Asked(data);
                OpenQuestion(run, q.Id, data.UserById(q.UserId));
                List<Answer> rows = q.Answers.OrderBy(a => a.MinutesAgo).ToList();
                // Takes the last top-level answer in display order, so an accepted answer is not
                // simply the first row.
                Answer answer = rows.Last(a => a.ReplyTo == 0);
                User answerer = data.UserById(answer.UserId);
                int coins = answerer.Coins;
                string row = "UIViewOtherUserAnswerList#" + (rows.IndexOf(answer) + 1);
                run.Run("tap " + row + ".OnClickAcceptHandler");
                Assert.Contains(Label("TipsLabel", "是否采纳为最佳答案？"), run.Run("show"));
                // Accepting needs a confirm tap; the plain accept tap only shows the question.
                run.Run("tap UIViewInterlocutionTips.OnClickSureHandler");
                string screen = View(run.Run("show"), row);
                // The accepted row swaps the accept button for the accepted sprite.
                Assert.Contains("  acceptSprite UISprite", screen);
                Assert.DoesNotContain("  accept UIButton", screen);
                lock (data)
                {
                    Assert.Equal(answer.Id, q.AcceptedAnswerId);
                    // Accepting moves the reward into the answerer's Coins and logs a coin record
                    // of the same size, read under the lock.
                    Assert.Equal(coins + q.Reward, answerer.Coins);
                    Assert.Equal(q.Reward, data.CoinRecords.Last(c => c.UserId == answerer.Id).Change);
                }
            }
        }

        [Fact]
        public void AddRewardTakesOnlyAffordableCoinsIntoThePrice()
        {
            // Sets the asker's coins to 14 before the run, so 20 cannot be afforded and 10 can.
            using (AppRun run = new AppRun(d => d.UserById(Asked(d).UserId).Coins = 14))
            {
                ServerData data = run.Server.Data;
                Question q = Asked(data);
                int reward = q.Reward;
                OpenQuestion(run, q.Id, data.UserById(q.UserId));
                run.Run("tap UIViewInterlocutionArticle.OnClickMoreHandler");
                run.Run("tap UIViewInterlocutionArticle.OnClickAddCoinHandler");
                // The add-coin sheet shows the asker's current coins, 14.
                Assert.Contains(Label("coinNum", 14), run.Run("show"));
                run.Run("tap UIViewInterlocutionArticle.OnClickSelece20");
                // Taps 20 and then 10. The expected totals add 10, so the 10 selection is the one
                // charged.
                run.Run("tap UIViewInterlocutionArticle.OnClickSelece10");
                run.Run("tap UIViewInterlocutionArticle.OnSureAddCoinClick");
                string screen = run.Run("show");
                Assert.Contains(Label("askPrice", reward + 10), screen);
                Assert.Contains(Label("askContent", "[00000000]周" + (reward + 10) + "[4f4f4fff]" + q.Content), screen);
                lock (data)
                {
                    // For example, a reward of 5 becomes 15 and the coins go from 14 to 4.
                    Assert.Equal((reward + 10, 4), (q.Reward, data.UserById(q.UserId).Coins));
                }

                run.Run("tap UIViewInterlocutionArticle.OnClickMoreHandler");
                // With 4 coins left, the add-coin button is expected to be disabled.
                Assert.Contains("  addCoinButton UIButton \"disabled\"", run.Run("show"));
            }
        }

        [Fact]
        public void DeletingMyQuestionClosesItAndDropsItFromMyQuestions()
        {
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                // First throws unless some user has exactly one question, so deleting it leaves
                // that user with none.
                User me = data.Users.First(u => data.Questions.Count(q => q.UserId == u.Id) == 1);
                run.Login(me);
                run.Run("tap UIViewUserInfo.OnMyAskClickHandler");
                Question q = Newest(data).First(x => x.UserId == me.Id);
                // With a single question, "#1" in my questions is that question.
                run.Run("tap UIViewItemMyAskList#1.OnClickHandler");
                run.Run("tap UIViewInterlocutionArticle.OnClickMoreHandler");
                run.Run("tap UIViewInterlocutionArticle.OnClickDeleteHandler");
                run.Run("tap UIViewInterlocutionArticle.OnSureDeleteClickHandler");
                string screen = run.Run("show");
                // Confirming the delete closes the question page.
                Assert.DoesNotContain("UIViewInterlocutionArticle", screen);
                lock (data)
                {
                    Assert.DoesNotContain(q, data.Questions);
                    List<Question> left = Newest(data).Where(x => x.UserId == me.Id).ToList();
                    List<string> rows = Labels(screen, "UIViewItemMyAskList", "content");
                    Assert.Equal(left.Count, rows.Count);
                    // Each remaining row's content must start with the matching question's content
                    // in Newest order. Zip pairs rows and questions by position.
                    Assert.All(rows.Zip(left), x => Assert.StartsWith(x.First, x.Second.Content));
                }

                run.Run("tap UIViewMyAskPanel.OnReturnClickHandler");
                run.Run("tap UIViewUserInfo.OnSettingClickHandler");
                run.Run("tap UIViewSetting.OnLogout");
                // After logging out, a user with no questions must see an empty list.
                run.Login(data.Users.First(u => !data.Questions.Any(x => x.UserId == u.Id)));
                run.Run("tap UIViewUserInfo.OnMyAskClickHandler");
                Assert.Equal(0, Count(run.Run("show"), "UIViewItemMyAskList"));
            }
        }

        /// <summary>The first user whose answer was accepted.</summary>
        static User Accepted(ServerData data)
        {
            // Finds the first user who owns an answer that its question accepted; First throws if
            // none does.
            return data.Users.First(u => data.Questions.Any(q => q.Answers.Any(a => a.Id == q.AcceptedAnswerId && a.UserId == u.Id)));
        }

        [Fact]
        public void MyQuestionsAndAnswersShowStateAndNewCounts()
        {
            // Seeds 15 old questions, each with one answer by the Accepted user and MinutesAgo
            // 9001 to 9015. This gives that user more answers than the 15 rows of the first page.
            using (AppRun run = new AppRun(data => data.Questions.AddRange(Enumerable.Range(1, 15).Select(i => new Question
            {
                Id = 6900 + i, UserId = AppRun.Newcomer(data).Id, Content = "旧问" + i, MinutesAgo = 9000 + i,
                Answers = { new Answer { Id = 7900 + i, UserId = Accepted(data).Id, Content = "旧答" + i, MinutesAgo = 9000 + i } },
            }))))
            {
                ServerData data = run.Server.Data;
                User me = Accepted(data);
                run.Login(me);
                run.Run("tap UIViewUserInfo.OnMyAnswerClickHandler");
                // Every answer by me, paired with its question and ordered by answer age, as the
                // my-answers list is expected to show them.
                var mine = data.Questions.SelectMany(q => q.Answers.Where(a => a.UserId == me.Id).Select(a => (q, a))).OrderBy(x => x.a.MinutesAgo).ToList();
                string screen = run.Run("show");
                Assert.Contains(Label("topname", "我的回答"), screen);
                // State per row: accepted when this answer is the accepted one, pending when the
                // question has none accepted, and solved when another answer was accepted.
                Assert.Equal(mine.Take(15).Select(x => x.q.AcceptedAnswerId == x.a.Id ? "已采纳" : x.q.AcceptedAnswerId == 0 ? "待解决" : "已解决"), Labels(screen, "UIViewItemMyAskList", "state"));

                run.Run("tap UIViewItemMyAskList#1.OnClickHandler");
                // Row 1 opens the question of the newest of my answers, mine[0].
                Assert.Contains(Label("askContent", "[00000000]周" + mine[0].q.Reward + "[4f4f4fff]" + mine[0].q.Content), run.Run("show"));
                run.Run("back");
                run.Run("drag UIViewMyAskPanel.ScrollView up");
                // Dragging up loads the next page, which must include the 16th pair, mine[15].
                Assert.Contains(Label("content", mine[15].q.Content), run.Run("show"));
            }
            using (AppRun run = new AppRun())
            {
                ServerData data = run.Server.Data;
                Question q = Asked(data);
                // Picks an answer that has replies, so its reply count is above zero.
                Answer answer = q.Answers.First(a => q.Answers.Any(r => r.ReplyTo == a.Id));
                User answerer = data.UserById(answer.UserId);
                run.Login(answerer);
                run.Run("tap UIViewUserInfo.OnMyAnswerClickHandler");
                // Expects exactly one row, whose count is the number of replies to that answer.
                Assert.Equal(new[] { q.Answers.Count(r => r.ReplyTo == answer.Id).ToString() }, Labels(run.Run("show"), "UIViewItemMyAskList", "answerNum"));
                run.Run("tap UIViewMyAskPanel.OnClickInterlocutionHandler");
                Assert.Contains("UIViewInterlocutionPanel#1", run.Run("show"));
                run.Run("tap UIViewInterlocutionPanel.OnWriteAnswerHandler");
                // Logged in, the write-answer button on the question list opens the web page
                // rather than the login prompt.
                Assert.Contains("WebView \"" + run.Server.BaseUrl + "/hw_app.html\"", run.Run("show"));
            }
        }
    }
}
